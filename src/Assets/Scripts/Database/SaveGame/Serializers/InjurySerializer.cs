/*
 * Maps injuries to rows and back field by field. PlayerID is a plain value on the model, so the
 * link to the injured player survives a save and load unchanged.
 */
using Assets.Scripts.Models;
using SQLite;
using System;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class InjurySerializer : Serializer<InjuryModel, InjuryDatabaseEntity>
	{
		public override InjuryDatabaseEntity Convert(InjuryModel model)
		{
			return new InjuryDatabaseEntity() {
				ID = model.ID,
				Name = model.Name,
				DaysLeft = model.DaysLeft,
				PlayerID = model.PlayerID
			};
		}

		public override InjuryModel Convert(InjuryDatabaseEntity entity)
		{
			return new InjuryModel() {
				ID = entity.ID,
				DaysLeft = entity.DaysLeft,
				Name = entity.Name,
				PlayerID = entity.PlayerID
			};
		}
	}

	public class InjuryDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public int? PlayerID { get; set; }

		/// <summary>
		/// Remaining injury length in days, copied as is in both directions.
		/// </summary>
		public int DaysLeft { get; set; }

		public string Name { get; set; }
	}

}
