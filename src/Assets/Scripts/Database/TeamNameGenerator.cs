using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Tournaments;
using SQLite4Unity3d;

namespace Assets.Scripts.Database
{
	public class TeamName
	{
		public string Name { get; private set; }
	}
}
