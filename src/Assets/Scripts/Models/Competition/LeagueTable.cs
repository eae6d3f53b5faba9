/*
 * Rebuilds a division's standings from scratch from its played fixtures. Update makes a fresh
 * record for each team currently in the division. Then, for every fixture with HasBeenPlayed set,
 * it adds goals and a win, draw or defeat to both sides. Finally it sorts the records by points,
 * goal difference and goals for, all descending. Both properties stay null until the first Update.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Models.Competition
{
    public class LeagueTable
    {
        public LeagueTable()
        {
        }

        public Dictionary<Team, TeamLeagueRecord> TeamRecords { get; private set; }
        /// <summary>
        /// Set on update, ordered by points, goal difference, goal for.
        /// </summary>
        public List<TeamLeagueRecord> OrderedTeamRecords { get; private set; }

        public void Update(Division division)
        {
            TeamRecords = new Dictionary<Team, TeamLeagueRecord>();
            foreach (Team team in division.Teams)
            {
                TeamRecords.Add(team, new TeamLeagueRecord() { Team = team });
            }

            foreach (Assets.Scripts.Models.Calendar.Events.Fixture fixture in division.Fixtures)
            {
                if (!fixture.HasBeenPlayed)
                {
                    continue;
                }
                // Both teams of every played fixture must still be in the division; otherwise the
                // lookup throws KeyNotFoundException.
                TeamLeagueRecord homeRecord = TeamRecords[fixture.HomeTeam];
                TeamLeagueRecord awayRecord = TeamRecords[fixture.AwayTeam];

                homeRecord.GoalsFor += fixture.HomeGoals;
                awayRecord.GoalsFor += fixture.AwayGoals;

                homeRecord.GoalsAgainst += fixture.AwayGoals;
                awayRecord.GoalsAgainst += fixture.HomeGoals;

                // Example: a 2-1 result gives the home side a win with 2 for and 1 against, and
                // the away side a defeat with 1 for and 2 against.
                if (fixture.HomeGoals > fixture.AwayGoals)
                {
                    homeRecord.Wins++;
                    awayRecord.Defeats++;
                }
                else if (fixture.HomeGoals < fixture.AwayGoals)
                {
                    awayRecord.Wins++;
                    homeRecord.Defeats++;
                }
                else
                {
                    homeRecord.Draws++;
                    awayRecord.Draws++;
                }

                homeRecord.GamesPlayed++;
                awayRecord.GamesPlayed++;
            }

            // OrderBy is stable, so teams level on all three keys keep the order the dictionary
            // yields them.
            OrderedTeamRecords = TeamRecords.Values.OrderByDescending(r => r.Points).ThenByDescending(r => r.GoalDifference).ThenByDescending(r => r.GoalsFor).ToList();            
        }
    }
}
