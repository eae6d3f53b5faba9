/*
 * Converts divisions to rows and back, storing the owning league as LeagueID.
 */
using Assets.Scripts.Database.SaveGame.Serializers;
using Assets.Scripts.Models.Competition;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	internal class DivisionSerializer : Serializer<Division, DivisionDatabaseEntity>
	{
		/// <summary>
		/// League is dereferenced without a null check, so a division must have its League set
		/// before it is saved.
		/// </summary>
		public override DivisionDatabaseEntity Convert
			(Division model)
		{
			return new DivisionDatabaseEntity() {
				ID = model.ID,
				Tier = model.Tier,
				LeagueID = model.League.ID
			};
		}

		/// <summary>
		/// Only the tier and ID are rebuilt; League stays unset and LeagueID is not read here.
		/// </summary>
		public override Division Convert(DivisionDatabaseEntity entity)
		{
			return new Division(entity.Tier) {
				ID = entity.ID,
			};
		}
	}

	internal class DivisionDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public int? LeagueID { get; set; }

		public int Tier { get; set; }
	}
}
