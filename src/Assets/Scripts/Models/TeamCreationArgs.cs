/*
 * Carries the name, colours and players that the Team constructor copies into a new team, adding
 * each player through AddPlayer.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.Models
{
    public class TeamCreationArgs
    {
    	public string Name { get; set; }

    	public Color PrimaryColor { get; set; }

    	public Color SecondaryColor { get; set; }

        public List<Player> Players { get; set; }
    }
}
