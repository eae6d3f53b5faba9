/*
 * Judges which team is on top by adding weighted points for each event's team. It then words the
 * gap between the two sides as even, edging or dominating. Init must run before any event arrives,
 * because it fills the balance table with both teams at 0. Summaries are offered from 600 match
 * seconds on. They name the team ahead and the team behind.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.ViewComponents.MatchComponents.Summarisers
{

    class MatchBalanceSummariser : AbstractSummariser
    {
        const int MIN_SECONDS_BEFORE_CAN_SUMMARISE = 600;
        const int EVEN_GAME_MAX_THRESHOLD = 10;
        const int EDGING_THE_GAME_MAX_THRESHOLD = 20;

        /// <summary>
        /// Event types missing from this table, such as cards, do not change the balance.
        /// </summary>
        readonly Dictionary<string, int> eventWeights;

        Dictionary<MatchTeam, int> balance;

        MatchTeam homeTeam;
        MatchTeam awayTeam;

        public MatchBalanceSummariser() {
            eventWeights = new Dictionary<string, int> {
                { "pass", 1 },
                { "dribble", 1 },
                { "shoot", 5 },
                { "goal", EVEN_GAME_MAX_THRESHOLD },
                { "tackle", 2 },
                { "interception", 2 },
                { "save", 2 }
            };
        }

        public override void Init(MatchModel match)
        {
            base.Init(match);

            homeTeam = match.HomeTeam;
            awayTeam = match.AwayTeam;

            balance = new Dictionary<MatchTeam, int>();
            balance.Add(homeTeam, 0);
            balance.Add(awayTeam, 0);
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            if (eventWeights.ContainsKey(evt.EventType))
            {
                // Indexes by the event player's team, so that team must be one of the two added in
                // Init.
                balance[evt.PrimaryPlayer.Team] += eventWeights[evt.EventType];
            }
        }

        public override Summary RequestSummary()
        {

            var difference = balance[homeTeam] - balance[awayTeam];

            // A difference of 0 names the away team as leader, but the even-game key is chosen
            // then anyway.
            var leader = (difference > 0 ? homeTeam : awayTeam).Team.Name;
            var loser = (difference > 0 ? awayTeam : homeTeam).Team.Name;

            string key = string.Empty;
            // Bands on the absolute gap: below 10 is even, 10 to 19 is edging, 20 or more is
            // dominating. For example, home 25 against away 12 gives 13, so the home team is
            // edging the game.
            if (Math.Abs(difference) < EVEN_GAME_MAX_THRESHOLD)
            {
                key = "balance_summary_even_game";
            } 
            else if (Math.Abs(difference) < EDGING_THE_GAME_MAX_THRESHOLD)
            {
                key = "balance_summary_edging_game";
            } 
            else
            {
                key = "balance_summary_dominating_game";
            }

            string text = MatchTextProvider.Instance.GetText(key, leader, loser);
            return new Summary { Text = text, Color = UnityEngine.Color.white, Type = SummaryType.MatchBalanceSummary };
        }

        public override bool CanSummarise()
        {
            return match.MatchSecondsPassed >= MIN_SECONDS_BEFORE_CAN_SUMMARISE;
        }
    }
}
