/*
 * Row for one reply to a recruitment ad, linking the responding player and the ad by nullable IDs
 * and holding its cost, rating band, start date, days left and scouted flag.
 */
using Assets.Scripts.Database.SaveGame;
using System;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class RecruitmentAdResponseDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public int DaysLeft { get; set; }

		public DateTime StartDate { get; set; }

		public int? PlayerID { get; set; }

		public int? AdID { get; set; }

		public int LowerOverallRating { get; set; }

		public int UpperOverallRating { get; set; }

		public int Cost { get; set; }

		public bool Scouted { get; set; }
	}
}
