/*
 * Keeps a live league table for the user's division during a match. Init copies the stored table
 * records, counting every team as one game further on and drawing. It then creates a row per team
 * under the header and subscribes to goals from the main match and from same-tier league matches
 * involving the division. Each goal rebuilds the copies' results from the stored table plus the
 * current score, then re-sorts the rows. Non-league matches hide the table.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Competition;
using Assets.Scripts.Models.Match;
using Assets.Scripts.ViewComponents.LeagueTable;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class LeagueLiveView : MatchViewComponent
    {
        // constants
        private const string RESULT_DRAW = "draw";
        private const string RESULT_HOME = "home";
        private const string RESULT_AWAY = "away";

        // component references
        [SerializeField]
        private LeagueTableRow headerRow;
        [SerializeField]
        private RectTransform rowParent;
        [SerializeField]
        private Font normalRowFont;

        private List<TeamLeagueRecord> records;
        private List<LeagueTableRow> rows;
        private Division originDivision;
        /// <summary>
        /// Guards Init so that repeated calls neither subscribe the handlers nor create rows a
        /// second time.
        /// </summary>
        private bool setup = false;

        public override void Init()
        {
            if( this.setup)
            {
                return;
            }
            this.setup = true;

            base.Init();
            records = new List<TeamLeagueRecord>();
            rows = new List<LeagueTableRow>();

            if ( MainMatch.Config.Type != MatchType.League)
            {
                headerRow.gameObject.SetActive(false);
                rowParent.gameObject.SetActive( false);
                return;
            }
            // The division comes from the user's side; if the home team is not the user's, the
            // away team's division is used.
            originDivision = this.MainMatch.HomeTeam.Team.IsUserTeam ? this.MainMatch.HomeTeam.Team.Division : this.MainMatch.AwayTeam.Team.Division;

            this.MainMatch.OnGoalScored += HandleGoalScored;
            // Matches are chosen by their home team's division tier; the loop below keeps only
            // those with at least one team in the origin division.
            IEnumerable<MatchModel> matches = this.OtherMatches.Where(m => m.HomeTeam.Team.Division.Tier == originDivision.Tier && m.Config.Type == MatchType.League);
            
            foreach( MatchModel match in matches)
            {
                if( originDivision.Teams.Contains( match.HomeTeam.Team) || originDivision.Teams.Contains( match.AwayTeam.Team))
                {
                    match.OnGoalScored += HandleGoalScored;
                }
            }

            int headerIndex = headerRow.transform.GetSiblingIndex();
            foreach ( Team team in originDivision.Teams)
            {
                TeamLeagueRecord teamRecord = originDivision.Table.TeamRecords[team];
                
                TeamLeagueRecord model = new TeamLeagueRecord();
                model.Team = teamRecord.Team;
                model.Defeats = teamRecord.Defeats;
                // Every match starts level at 0-0, so before any goal each team shows one more
                // game played and drawn. A stored record of 10 played and 3 drawn starts here as
                // 11 played and 4 drawn.
                model.Draws = teamRecord.Draws + 1;
                model.GamesPlayed = teamRecord.GamesPlayed + 1;
                model.GoalsAgainst = teamRecord.GoalsAgainst;
                model.GoalsFor = teamRecord.GoalsFor;
                model.Wins = teamRecord.Wins;

                records.Add(model);

                LeagueTableRow row = GameObject.Instantiate(headerRow);
                row.transform.SetParent(rowParent, false);
                row.transform.SetSiblingIndex(++headerIndex);
                rows.Add(row);
            }

            UpdateLeagueTable();
        }

        private void HandleGoalScored(IMatch match, MatchTeam team)
        {
            TeamLeagueRecord originHome = records.FirstOrDefault(x => x.Team == match.HomeTeam.Team);
            TeamLeagueRecord originAway = records.FirstOrDefault(x => x.Team == match.AwayTeam.Team);
            TeamLeagueRecord recordHome = this.originDivision.Table.TeamRecords[originHome.Team];
            TeamLeagueRecord recordAway = this.originDivision.Table.TeamRecords[originAway.Team];

            string previousResult = GetCurrentMatchResult(match);

            if (match.HomeTeam.Team == team.Team)
            {
                originHome.GoalsFor++;
                originAway.GoalsAgainst++;
            }
            else
            {
                originAway.GoalsFor++;
                originHome.GoalsAgainst++;
            }

            // Wins, defeats and draws are reset from the stored table on each goal, and then one
            // result is added, so the counts do not drift as the lead changes. Example: a stored
            // home record of 5 wins and 2 draws, with match.Score reading 2-1, gives the home copy
            // 6 wins and 2 draws, and the away copy one extra defeat.
            originHome.Wins = recordHome.Wins;
            originHome.Defeats = recordHome.Defeats;
            originHome.Draws = recordHome.Draws;

            originAway.Wins = recordAway.Wins;
            originAway.Defeats = recordAway.Defeats;
            originAway.Draws = recordAway.Draws;

            switch( previousResult)
            {
                case RESULT_DRAW:
                    originHome.Draws++;
                    originAway.Draws++;
                    break;
                case RESULT_HOME:
                    originHome.Wins++;
                    originAway.Defeats++;
                    break;
                case RESULT_AWAY:
                    originHome.Defeats++;
                    originAway.Wins++;
                    break;
            }

            UpdateLeagueTable();
        }

        /// <summary>
        /// Compares the match's current score: a higher home score gives "home", a higher away
        /// score gives "away", and a level score, 0-0 included, gives "draw".
        /// </summary>
        private string GetCurrentMatchResult(IMatch match)
        {
            int homeScore = match.Score[match.HomeTeam];
            int awayScore = match.Score[match.AwayTeam];
            if ( homeScore > awayScore)
            {
                return RESULT_HOME;
            } else if ( awayScore > homeScore)
            {
                return RESULT_AWAY;
            } else
            {
                return RESULT_DRAW;
            }
        }

        private void UpdateLeagueTable()
        {
            // Sorts by points, then goal difference, then goals scored, all descending. Row i
            // receives the i-th record, so the rows stay in place and only their content changes.
            List<TeamLeagueRecord> orderedRecords = records.OrderByDescending(r => r.Points).ThenByDescending(r => r.GoalDifference).ThenByDescending(r => r.GoalsFor).ToList();
            for( int i=0; i<orderedRecords.Count; i++)
            {
                rows[i].Set(orderedRecords[i], this.normalRowFont, i);
            }
        }
    }
}
