/*
 * Extension helpers that find which side of a fixture belongs to the user's team and slice a
 * division's ordered table into its top and bottom places. The user's team is the one held by the
 * save-game singleton. Both fixture methods return null when the fixture does not involve the
 * user. Otherwise the home team is compared with the user's team and the answer is taken from
 * that.
 */
using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.Config;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Models.Competition;
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.Helpers
{
    public static class FixtureHelper
    {
        public static Team GetUserTeam(this Fixture fixture)
        {
            if (!fixture.InvolvesUser)
            {
                return null;
            }

            // Any user fixture whose home team is not the user's team is treated as an away
            // fixture, so the away team is returned without a second check.
            if (fixture.HomeTeam == GenericSingleton<SaveGameData>.Instance.User.Team)
            {
                return fixture.HomeTeam;
            }

            return fixture.AwayTeam;
        }

        public static Team GetUserOppositionTeam(this Fixture fixture)
        {
            if (!fixture.InvolvesUser)
            {
                return null;
            }
            
            if (fixture.HomeTeam == GenericSingleton<SaveGameData>.Instance.User.Team)
            {
                return fixture.AwayTeam;
            }

            return fixture.HomeTeam;
        }

        public static List<Team> GetTopTeams(Division division)
        {
            var teams = division.Table.OrderedTeamRecords.Select(r => r.Team).ToList();
            var topTeams = new List<Team>();
            // Takes the first PROMOTION_PLACES entries of OrderedTeamRecords. The division needs
            // at least that many teams, or the indexing throws.
            for(int i = 0; i < GameConstants.PROMOTION_PLACES; i++)
            {
                topTeams.Add(teams[i]);                 
            }
            return topTeams;
        }

        public static List<Team> GetBottomTeams(Division division)
        {
            var teams = division.Table.OrderedTeamRecords.Select(r => r.Team).ToList();
            var bottomTeams = new List<Team>();
            for(int i = 0; i < GameConstants.RELEGATION_PLACES; i++)
            {
                // Walks back from the last entry. With 10 teams and 2 relegation places the result
                // is entries 10 then 9, last first.
                bottomTeams.Add(teams[teams.Count - 1 - i]);
            }
            return bottomTeams;
        }

    }
}
