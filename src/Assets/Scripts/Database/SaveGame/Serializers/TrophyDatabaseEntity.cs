/*
 * SQLite row for a trophy: auto-incremented key, a team ID and a name.
 */
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class TrophyDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }
		public int? TeamID { get; set; }
		public string Name { get; set; }
	}
}
