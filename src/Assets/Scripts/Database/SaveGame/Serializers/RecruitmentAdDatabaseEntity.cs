/*
 * Row for a recruitment ad, storing only its ID and the number of days it has left.
 */
using Assets.Scripts.Database.SaveGame;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class RecruitmentAdDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }
		public int DaysLeft { get; set; }
	}
}
