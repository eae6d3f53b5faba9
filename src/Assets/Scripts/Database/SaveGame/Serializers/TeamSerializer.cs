/*
 * Converts teams to rows and back. Colours are stored as hex strings through
 * RandomUtils.ColorToHex and parsed back with HexToColor. The division link is saved as
 * DivisionID, or null when there is no division, but it is not restored on load.
 */
using Assets.Scripts.Database.SaveGame.Serializers;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	internal class TeamSerializer : Serializer<Team, TeamDatabaseEntity>
	{
		public override TeamDatabaseEntity Convert(Team model)
		{
			return new TeamDatabaseEntity() {
				ID = model.ID,
				Name = model.Name,
				DivisionID = model.Division != null ? model.Division.ID : null,
				PrimaryColor = RandomUtils.ColorToHex(model.PrimaryColor),
				SecondaryColor = RandomUtils.ColorToHex(model.SecondaryColor)
			};
		}

		/// <summary>
		/// The name goes through the Team constructor; the ID and both colours are assigned after
		/// the constructor has run.
		/// </summary>
		public override Team Convert(TeamDatabaseEntity entity)
		{
			return new Team(entity.Name) {
				ID = entity.ID,
				PrimaryColor = entity.PrimaryColor.HexToColor(),
				SecondaryColor = entity.SecondaryColor.HexToColor()
			};
		}
	}

	internal class TeamDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public string Name { get; set; }

		public int? DivisionID { get; set; }

		public string PrimaryColor { get; set; }

		public string SecondaryColor { get; set; }
	}
}
