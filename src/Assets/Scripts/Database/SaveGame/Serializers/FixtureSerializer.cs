/*
 * Converts match fixtures to rows and back. Saving stores each linked object (calendar event, both
 * teams, competition) as a nullable ID, writing null when the link is absent, and stores the match
 * type enum as its integer value. Loading restores scores, the played flag and the type but leaves
 * every linked object unset.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Models.Calendar.Events;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	public class FixtureSerializer : Serializer<Fixture, FixtureDatabaseEntity>
	{
		public override FixtureDatabaseEntity Convert(Fixture model)
		{
			return new FixtureDatabaseEntity() {
				ID = model.ID,
				CalendarEventID = model.CalendarEvent != null ? model.CalendarEvent.ID : null,
				HomeTeamID = model.HomeTeam != null ? model.HomeTeam.ID : null,
				AwayTeamID = model.AwayTeam != null ? model.AwayTeam.ID : null,
				HomeGoals = model.HomeGoals,
				AwayGoals = model.AwayGoals,
				HasBeenPlayed = model.HasBeenPlayed,
				CompetitionID = model.Competition != null ? model.Competition.ID : null,
				CompetitionType = (int)model.CompetitionType
			};
		}

		/// <summary>
		/// The stored int is cast straight back to MatchType with no range check, so any integer
		/// yields some enum value.
		/// </summary>
		public override Fixture Convert(FixtureDatabaseEntity entity)
		{
			return new Fixture() {
				ID = entity.ID,
				HomeGoals = entity.HomeGoals,
				AwayGoals = entity.AwayGoals,
				HasBeenPlayed = entity.HasBeenPlayed,
				CompetitionType = (MatchType)entity.CompetitionType
			};
		}
	}

	public class FixtureDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public int? CalendarEventID { get; set; }

		/// <summary>
		/// Integer form of the fixture's MatchType, as written by the serializer.
		/// </summary>
		public int CompetitionType { get; set; }

		public int? CompetitionID { get; set; }

		public int? HomeTeamID { get; set; }

		public int? AwayTeamID { get; set; }

		public int HomeGoals { get; set; }

		public int AwayGoals { get; set; }

		public bool HasBeenPlayed { get; set; }
	}

}
