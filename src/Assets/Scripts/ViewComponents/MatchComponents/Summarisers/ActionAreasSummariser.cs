/*
 * Describes where play has been recently. Each tick it records the current phase unless it is
 * Goal. On request it reads the last 300 records and returns a text key when one area holds over
 * half of them, or when play is end to end. It offers a summary only after 120 match seconds and
 * only when such a key exists. RequestSummary formats that key with the home and away team names.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.ViewComponents.MatchComponents.Summarisers
{
    public class ActionAreasSummariser : AbstractSummariser {

        List<Position> actionAreas;

        public override void Init(MatchModel match)
        {
            base.Init(match);
            actionAreas = new List<Position>();
        }

        public override void HandleMatchTick()
        {
            // Goal phases are left out, so the percentages cover attack, midfield and defence
            // only.
            if (match.CurrentPhaseOfPlay != Position.Goal)
            {
                actionAreas.Add(match.CurrentPhaseOfPlay);
            }
        }

        public override bool CanSummarise()
        {
            // Also requires a non-empty key, so a game with no dominant pattern produces no
            // summary.
            return match.MatchSecondsPassed > 120 && GetActionArea() != string.Empty;
        }

        public override Summary RequestSummary()
        {

            var actionArea = GetActionArea();
            var homeTeam = match.HomeTeam.Team.Name;
            var awayTeam = match.AwayTeam.Team.Name;
            var text = MatchTextProvider.Instance.GetText(actionArea, homeTeam, awayTeam);
            return new Summary { Text = text, Color = Color.white, Type = SummaryType.ActionAreasSummary};

        }

        private String GetActionArea() {

            var timeframe = 300; //last five minutes

            // Takes at most the newest 300 entries. With 100 recorded, that is the range starting
            // at 0 with length 100.
            var area = actionAreas.GetRange(Math.Max(0,actionAreas.Count - timeframe), Math.Min(timeframe, actionAreas.Count));
            var attack = area.FindAll(p => p == Position.Attack).Count;
            var midfield = area.FindAll(p => p == Position.Midfield).Count;
            var defence = area.FindAll(p => p == Position.Defence).Count;
            var total = attack + midfield + defence;

            // With no recorded entries total is 0, every percentage is NaN, all the comparisons
            // below are false and the key stays empty.
            float attackPercent = (float)attack / total;
            float midfieldPercent = (float)midfield / total;
            float defencePercent = (float)defence / total;

            string key = string.Empty;
            // The checks run in order, so a majority always wins before end to end is considered.
            // For example, 160 attack out of 300 gives 0.53 and the away team half key.
            if (attackPercent > 0.5)
            {
                key = "action_area_summary_away_team_half";
            }
            else if (midfieldPercent > 0.5)
            {
                key = "action_area_summary_midfield";
            }
            else if (defencePercent > 0.5)
            {
                key = "action_area_summary_home_team_half";
            }
            else if (midfieldPercent < 0.2)
            {
                key = "action_area_summary_end_to_end";
            }

            return key;

        }

    }
}
