/*
 * Fills a scouting panel for the user's next opponent from a fixture: date and days remaining,
 * recent form, league position, and the team's best player with their best stat. A null fixture
 * hides the panel instead. Form is built from the opponent's played division fixtures, newest
 * first, limited to six.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Models.Calendar;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Competition;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Helpers;
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.ViewComponents
{
	public class NextOppositionScoutReportView : MonoBehaviour
	{
		public Text teamName;
		public Text fixtureDate;
		public Text form;
		public Text leaguePosition;
		public Text playerName;
		public PlayerPortraitView portrait;
		public Text age;
		public Text occupation;
		public Text bestStatName;
		public Text bestStatValue;

		public void Setup(Fixture fixture)
		{
			if (fixture == null)
			{
				gameObject.SetActive(false);
				return;
			}

			gameObject.SetActive(true);
			Models.Calendar.Calendar calendar = GenericSingleton<SaveGameData>.Instance.Calendar;
			Team oppositionTeam = fixture.GetUserOppositionTeam();
			Division division = oppositionTeam.Division;

			// The opponent must have a record in its division table, or the indexer throws
			// KeyNotFoundException.
			var record = division.Table.TeamRecords[oppositionTeam];

			teamName.text = oppositionTeam.Name;

			string month = fixture.CalendarEvent.When.ToString("MMM");
			string day = fixture.CalendarEvent.When.Day.AsOrdinal();
			TimeSpan difference = fixture.CalendarEvent.When - calendar.CurrentDay;
			// Days counts whole days only, so a fixture 36 hours away shows "1 day".
			string dayWord = difference.Days == 1 ? "day" : "days";
			fixtureDate.text = day + " " + month + " (" + difference.Days + " " + dayWord + ")";

			// Sorted newest first, so the first six are the most recent results and the latest
			// appears leftmost in the form string.
			List<Fixture> allFixtures = division.Fixtures.Where(f => f.HasBeenPlayed && f.InvolvesTeam(oppositionTeam)).OrderByDescending(f => f.CalendarEvent.When).ToList();

			string formString = string.Empty;

			List<Fixture> last6Fixtures = Last6FIxtures(allFixtures);
			foreach (Fixture previousFixture in last6Fixtures)
			{
				formString += previousFixture.ResultFor(oppositionTeam);
			}

			form.text = formString;
			// IndexOf is zero-based, so the top record at index 0 becomes position 1.
			leaguePosition.text = (division.Table.OrderedTeamRecords.IndexOf(record) + 1).AsOrdinal();
			Player player = oppositionTeam.Players.ToArray().GetBestPlayer();
			portrait.Setup(player.FaceData, oppositionTeam.PrimaryColor, null, 0);
			playerName.text = player.ToString();
			age.text = player.Age.ToString();
			occupation.text = player.Occupation;
			StatModel stat = player.Stats.BestStat();
			bestStatName.text = stat.Name;
			bestStatValue.text = stat.GetCurrentValue().ToString();
		}

		/// <summary>
		/// Returns up to six fixtures in the given order; with fewer played it returns them all,
		/// and with none the form text is empty.
		/// </summary>
		private List<Fixture> Last6FIxtures(List<Fixture> fixtures)
		{
			var last6 = new List<Fixture>();
			for (int i = 0; i < 6; i++)
			{
				if (i < fixtures.Count)
				{
					last6.Add(fixtures[i]);
				}
			}
			return last6;
		}
	}
}
