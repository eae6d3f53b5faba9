/*
 * Converts leagues to rows and back. On load the name is passed to the League constructor and the
 * ID is set afterwards.
 */
using Assets.Scripts.Database.SaveGame.Serializers;
using Assets.Scripts.Models.Competition;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	internal class LeagueSerializer : Serializer<League, LeagueDatabaseEntity>
	{
		public override LeagueDatabaseEntity Convert
			(League model)
		{
			return new LeagueDatabaseEntity() {
				ID = model.ID,
				Name = model.Name
			};
		}

		public override League Convert(LeagueDatabaseEntity entity)
		{
			return new League(entity.Name) {
				ID = entity.ID,
			};
		}
	}

	/// <summary>
	/// Row holding only the league's ID and name; divisions refer back to it through their
	/// LeagueID.
	/// </summary>
	internal class LeagueDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public string Name { get; set; }
	}
}
