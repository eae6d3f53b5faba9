/*
 * Converts a User to and from its SQLite row. Flags are packed into one "/"-joined string and the
 * last selected team into a CSV of player IDs. Reading back restores only ID, coins, total coins
 * earned and flags.
 */
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Notifications;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class UserSerializer : Serializer<User, UserDatabaseEntity>
	{
		/// <summary>
		/// The flags string is built once and shared by both branches. The player and team IDs are
		/// written only when Player is set, and in that branch Team must also be non-null. Every
		/// player in LastSelectedTeam must have an ID, since ID.Value is read.
		/// </summary>
		public override UserDatabaseEntity Convert(User model)
		{
			string flagsStr = RandomUtils.ConvertStringArrayToString(model.Flags.ToArray(), "/");
			if (model.Player != null)
			{
				return new UserDatabaseEntity()
				{
					ID = model.ID,
					PlayerID = model.Player.ID,
					TeamID = model.Team.ID,
					Coins = model.Coins,
					TotalCoinsEarned = model.TotalCoinsEarned,
					Flags = flagsStr,
					LastSelectedTeam = model.LastSelectedTeam.Select(p => p.ID.Value).ToCSV()
				};
			}
			else
			{
				return new UserDatabaseEntity()
				{
					ID = model.ID,
					Coins = model.Coins,
					TotalCoinsEarned = model.TotalCoinsEarned,
					Flags = flagsStr,
					LastSelectedTeam = model.LastSelectedTeam.Select(p => p.ID.Value).ToCSV()
				};
			}
		}

		/// <summary>
		/// Splitting "a/b" gives the flags ["a", "b"]. An empty Flags string gives one empty flag
		/// rather than none. Flags must not be null, or Split throws. TeamID, PlayerID and
		/// LastSelectedTeam are not read here.
		/// </summary>
		public override User Convert(UserDatabaseEntity entity)
		{
			List<string> flags = new List<string>();
			string[] splitFlags = entity.Flags.Split('/');

			foreach (string flag in splitFlags)
			{
				flags.Add(flag);
			}

			User user = new User(entity.Coins)
			{
				ID = entity.ID,
				TotalCoinsEarned = entity.TotalCoinsEarned
			};
			user.Flags = flags;

			return user;
		}
	}

	public class UserDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }
		public int? TeamID { get; set; }
		public int? PlayerID { get; set; }
		public int Coins { get; set; }
		public int TotalCoinsEarned { get; set; }
		public string Flags { get; set; }
		public string LastSelectedTeam { get; set; }
	}
}
