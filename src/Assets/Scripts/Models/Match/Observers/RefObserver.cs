/*
 * Simulates the referee's response to failed tackles. The tackle's quality-to-difficulty
 * percentage selects a severity band, and the band's average sets a random felony amount added to
 * the tackler's felony meter. That amount and the meter decide between a straight red, a yellow, a
 * yellow by accumulation, a free kick, a warning or a let-off. The decision goes out as the
 * match's next event and to analytics, and the player is booked or sent off to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match.Events;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Models.Match.Observers
{
    public class TackleSeverity : IOutcome
    {
        public TackleSeverity(int max, string text, int felonyIncreaseAverage)
        {
            Max = max;
            Text = text;
            FelonyIncreaseAverage = felonyIncreaseAverage;
        }

        public int Max { get; set; }
        public string Text { get; set; }
        public int FelonyIncreaseAverage { get; set; }
    }

    public class RefereeAction : IOutcome
    {
        public RefereeAction(int max, string text)
        {
            Max = max;
            Text = text;
        }

        public int Max { get; set; }
        public string Text { get; set; }
    }

    public class RefObserver : MatchObserver
    {
        /// <summary>
        /// Bands are searched in insertion order for the first Max at or above the score, so they
        /// must be added in ascending Max. Scores up to 1 are really bad, up to 10 bad, and up to
        /// 30 and up to 50 questionable; anything above 50 gives no outcome.
        /// </summary>
        private static OutcomeStore<TackleSeverity> outcomes;

        static RefObserver()
        {
            var outcomeStore = new OutcomeStore<TackleSeverity>();
            outcomeStore.Add(new TackleSeverity(1, "really-bad", 100));
            outcomeStore.Add(new TackleSeverity(10, "bad", 35));
            outcomeStore.Add(new TackleSeverity(30, "questionable", 15));
            outcomeStore.Add(new TackleSeverity(50, "questionable", 0));

            outcomes = outcomeStore;
        }

        private int WarningThreshold = 40;
        private int FelonyForYellow = 50;
        private int FelonyForRed = 100;

        /// <summary>
        /// Both maps are filled in SetUp with every squad player, and their indexers throw for a
        /// player not added there.
        /// </summary>
        private Dictionary<MatchPlayer, int> bookings;
        private Dictionary<MatchPlayer, int> felonyMeters;

        public RefObserver() {
        }

        /// <summary>
        /// Match's over.
        /// </summary>
        public override void HandleMatchEnd()
        {
        }

        public override void HandleMatchControl()
        {
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            var args = evt.Args as ProcessableMatchEventArgs;

            if (args == null)
                return;

            // Only failed tackles reach the referee.
            if (evt.EventType != "tackle" || args.Success)
                return;

            MatchPlayer player = evt.PrimaryPlayer;

            // No decision is made once the tackler's side has two or fewer outfield players left.
            if (player.Team.OutfieldPlayers.Count <= 2)
                return;

            float percentScore = (args.Quality / args.Difficulty) * 100;
            TackleSeverity outcome = outcomes.GetOutcome((int)percentScore);

            if (outcome == null)
                return;

            int averageFelonyIncrease = outcome.FelonyIncreaseAverage;

            string eventText = string.Empty;

            int felonySideEffect = 0;

            if (averageFelonyIncrease == 0)
            {
                eventText = "let-off";
            }
            else
            {
                // The bell-curve value around the band average is clamped to 10 through 100. Any
                // dirty tackle therefore adds at least 10, and the really-bad band can reach the
                // 100 needed for a straight red.
                felonySideEffect = Mathf.Clamp(RandomUtils.BellCurveRandomAroundPoint(averageFelonyIncrease, 0.25f, 1.0f), 10, 100);
            }

            // The meter is raised before the checks below. For example, a meter at 45 plus a side
            // effect of 10 reaches 55, takes the accumulation yellow branch and resets the meter
            // to 0.
            felonyMeters[player] += felonySideEffect;

            bool redCard = false;
            bool secondYellow = false;
            bool yellowCard = false;
            bool freekick = false;
            bool isDirtyTackle = averageFelonyIncrease > 0; //Don't warn if this is not a dirty tackle

            // A straight red leaves the meter and bookings untouched. A yellow of either kind
            // resets the meter and counts a booking, and a second booking turns it into a second
            // yellow.
            if (felonySideEffect >= FelonyForRed)
            {
                redCard = true;
                yellowCard = true;
                eventText = "red-card";
            }
            else if (felonySideEffect >= FelonyForYellow)
            {
                felonyMeters[player] = 0;
                bookings[player]++;
                yellowCard = true;
                eventText = "yellow-card";
                if (bookings[player] == 2)
                {
                    eventText = "second-yellow";
                    secondYellow = true;
                    redCard = true;
                }
            }
            else if (felonyMeters[player] >= FelonyForYellow)
            {
                felonyMeters[player] = 0;
                bookings[player]++;
                yellowCard = true;
                eventText = "yellow-card-accumulation";
                if (bookings[player] == 2)
                {
                    eventText = "second-yellow-accumulation";
                    secondYellow = true;
                    redCard = true;
                }
            }
            else if (felonySideEffect > 0)
            {
                eventText = "free-kick";
                freekick = true;
            }

            // The warning text replaces the decision text only when no yellow was given on a dirty
            // tackle that leaves the meter at 40 or more.
            if(!yellowCard && isDirtyTackle && felonyMeters[player] >= WarningThreshold) {
                if (bookings[player] == 0)
                    eventText = "warning-1-yellow";
                else
                    eventText = "warning-2-yellow";
            }
            
            // A second yellow also sets redCard, so it is kept apart from a straight red here; it
            // books the player rather than calling SendPlayerOff.
            if (redCard && !secondYellow)
            {
                SendEvent("red_card", player, evt);
                player.SendPlayerOff();
            }
            else if(secondYellow) {
                SendEvent("second_yellow_card", player, evt);
                player.BookPlayer();
            }
            else if (yellowCard)
            {
                SendEvent("yellow_card", player, evt);
                player.BookPlayer();
            }
            else if (freekick)
            {
                SendEvent("free_kick", player, evt);
            }
            else {
                SendEvent("referee_misc", player, evt, eventText);
            }
        }

        private void SendEvent(string eventType, MatchPlayer player, MatchEvent parentEvt, string decisionText = "")
        {
            // The tackle is the parent event and the decision text is the args; every decision is
            // also logged to analytics.
            match.SetNextEvent(new MatchEvent(eventType, player, parentEvent: parentEvt, args: decisionText));

            Analytics.CustomEvent("user-ref-decision", new Dictionary<string, object>{
                { "reason", decisionText },
                { "ref-event-type", eventType },
                { "current-event", parentEvt.EventType},
                { "match-time", match.MatchSecondsPassed}
            });
        }

        public override void HandleMatchTick(int currentMatchTime)
        {
        }

        public override void SetUp(IMatch match)
        {
            base.SetUp(match);
            bookings = new Dictionary<MatchPlayer, int>();
            felonyMeters = new Dictionary<MatchPlayer, int>();

            IEnumerable<MatchPlayer> players = new MatchTeam[] { match.HomeTeam, match.AwayTeam }.SelectMany(t => t.AllPlayers.Values);

            foreach (var player in players)
            {
                felonyMeters[player] = 0;
                bookings[player] = 0;
            }
        }
    }
}
