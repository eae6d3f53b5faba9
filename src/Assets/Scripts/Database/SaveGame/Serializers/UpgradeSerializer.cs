/*
 * Maps an Upgrade model to and from its SQLite row, copying ID, UpgradeID and Level field for
 * field in both directions. The two Convert overrides are inverses of each other, so a round trip
 * returns the same three values.
 */
using Assets.Scripts.Models;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class UpgradeSerializer : Serializer<Upgrade, UpgradeDatabaseEntity>
	{
		public override UpgradeDatabaseEntity Convert(Upgrade model)
		{
			return new UpgradeDatabaseEntity() { ID = model.ID, UpgradeID = model.UpgradeID, Level = model.Level };
		}

		public override Upgrade Convert(UpgradeDatabaseEntity entity)
		{
			return new Upgrade() { ID = entity.ID, UpgradeID = entity.UpgradeID, Level = entity.Level };
		}
	}

	public class UpgradeDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }
		public string UpgradeID { get; set; }
		public int Level { get; set; }
	}
}
