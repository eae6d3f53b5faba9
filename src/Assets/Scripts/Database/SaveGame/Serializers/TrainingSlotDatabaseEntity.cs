/*
 * Row for one training slot, linking a player and an upgrade by nullable IDs and recording the
 * stat name and the slot's index.
 */
using Assets.Scripts.Database.SaveGame;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class TrainingSlotDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public int? PlayerID { get; set; }

		public int? UpgradeID { get; set; }

		public string Stat { get; set; }

		public int SlotIndex { get; set; }
	}
}
