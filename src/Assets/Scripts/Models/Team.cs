/*
 * Holds a squad's name, colours, division, stats and players, and keeps each player's Team
 * reference matched to membership. Players are changed only through AddPlayer and RemovePlayer,
 * which set or clear that reference, while Players exposes a read-only view of the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models.Competition;

namespace Assets.Scripts.Models
{
	public class Team : IModel
    {
        public const int MIN_PLAYER_COUNT = 5;

        private readonly List<Player> players = new List<Player>();

        public Team(string name)
        {
            Name = name;
        }

        public Team(TeamCreationArgs args)
        {
            Name = args.Name;
            PrimaryColor = args.PrimaryColor;
            SecondaryColor = args.SecondaryColor;

            foreach(Player player in args.Players)
            {
                AddPlayer(player);
            }
        }

        public int? ID { get; set; }

    	public string Name { get; private set; }

    	public ReadOnlyCollection<Player> Players { get { return players.AsReadOnly(); }}

    	public bool IsUserTeam { get; set; }

    	public Color PrimaryColor { get; set; }

    	public Color SecondaryColor { get; set; }

    	public Division Division { get; set; }

    	/// <summary>
    	/// AddPlayer does not check this flag, so any cap on squad size has to be enforced by the
    	/// code that adds players.
    	/// </summary>
    	public bool IsFull { get { return players.Count >= GameConstants.MAX_SQUAD_SIZE; }}

    	public TeamStats TeamStats { get; set; }

    	public void AddPlayer(Player player)
    	{
    		// Inserting at index 0 puts the newest player first, so the constructor reverses the
    		// order of its input: [A, B, C] is stored as C, B, A.
    		players.Insert(0, player);
    		player.Team = this;
    	}

    	public void RemovePlayer(Player player)
    	{
    		players.Remove(player);
    		player.Team = null;
    	}

    	public int GetOverall()
    	{
    		int overall = 0;

    		foreach(var player in Players)
    		{
    			overall += player.OverallRating;
    		}

    		// Integer division truncates the average. For example, ratings 70, 71 and 73 sum to
    		// 214, and 214 / 3 gives 71.
    		return overall / Players.Count;
    	}
    }
}
