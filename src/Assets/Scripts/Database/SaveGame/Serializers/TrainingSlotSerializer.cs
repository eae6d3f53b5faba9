/*
 * Maps training slots to rows and back. Player and Upgrade are saved as IDs, or null when absent,
 * but only ID, Stat and SlotIndex are restored on load.
 */
using Assets.Scripts.Models.Training;
using System;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class TrainingSlotSerializer : Serializer<TrainingSlot, TrainingSlotDatabaseEntity>
	{
		public override TrainingSlotDatabaseEntity Convert(TrainingSlot model)
		{
			return new TrainingSlotDatabaseEntity() {
				ID = model.ID,
				PlayerID = model.Player != null ? model.Player.ID : null,
				UpgradeID = model.Upgrade != null ? model.Upgrade.ID : null,
				Stat = model.Stat,
				SlotIndex = model.SlotIndex
			};
		}

		public override TrainingSlot Convert(TrainingSlotDatabaseEntity entity)
		{
			return new TrainingSlot() {
				ID = entity.ID,
				Stat = entity.Stat,
				SlotIndex = entity.SlotIndex
			};
		}
	}
}
