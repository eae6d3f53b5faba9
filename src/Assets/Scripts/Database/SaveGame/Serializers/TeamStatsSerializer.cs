/*
 * Converts a team's league statistics to rows and back. The form history, a collection of short
 * strings, is joined into one string with no separator. On load it is rebuilt by pushing each
 * character of that string onto a new LimitedSizeStack created with a limit of 5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Models;
using Assets.Scripts.Helpers;
using SQLite;

namespace Assets.Scripts.Database.SaveGame.Serializers
{
	internal class TeamStatsSerializer : Serializer<TeamStats, TeamStatsDatabaseEntity>
	{
		public override TeamStatsDatabaseEntity Convert(TeamStats model)
		{
			// With an empty separator, each form entry must be a single character to be split
			// apart again on load; for example, entries W, D and L are stored as "WDL" and come
			// back as three entries.
			string form = RandomUtils.ConvertStringArrayToString(model.Form.ToArray(), string.Empty);
			// GetValueOrDefault writes 0 when the team or the stats have no ID yet. Team itself
			// must not be null.
			return new TeamStatsDatabaseEntity() {
				TeamID = model.Team.ID.GetValueOrDefault(),
				Played = model.Played,
				Scored = model.Scored,
				Conceded = model.Conceded,
				Drawn = model.Drawn,
				Form = form,
				ID = model.ID.GetValueOrDefault(),
				Lost = model.Lost,
				Won = model.Won,
				Banter = model.Banter
			};
		}

		/// <summary>
		/// TeamID is not read, so Team stays unset on the loaded stats.
		/// </summary>
		public override TeamStats Convert(TeamStatsDatabaseEntity entity)
		{
			LimitedSizeStack<string> formStack = new LimitedSizeStack<string>(5);
			// A null Form column throws here, because ToArray is called on it.
			foreach (char f in entity.Form.ToArray()) {
				formStack.Push(f.ToString());
			}
			return new TeamStats() {
				Played = entity.Played,
				Scored = entity.Scored,
				Conceded = entity.Conceded,
				Drawn = entity.Drawn,
				Form = formStack,
				ID = entity.ID,
				Lost = entity.Lost,
				Won = entity.Won,
				Banter = entity.Banter
			};
		}
	}

	internal class TeamStatsDatabaseEntity : IDatabaseEntity
	{
		[PrimaryKey, AutoIncrement, Unique, NotNull]
		public int? ID { get; set; }

		public int? TeamID { get; set; }

		public int Played { get; set; }

		public int Won { get; set; }

		public int Lost { get; set; }

		public int Drawn { get; set; }

		public string Form { get; set; }

		public int Scored { get; set; }

		public int Conceded { get; set; }

		public int Banter { get; set; }
	}
}
