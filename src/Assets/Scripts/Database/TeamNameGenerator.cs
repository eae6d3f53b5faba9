/*
 * Class carrying a single Name string, with no other logic.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using SQLite;

namespace Assets.Scripts.Database
{
	public class TeamName
	{
		public string Name { get; set; }
	}
}
