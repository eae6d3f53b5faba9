/*
 * Tracks a form level per player through the match. Every player of both squads starts at 60, and
 * each event carrying ProcessableMatchEventArgs moves its primary player's form up 3 on success or
 * down 3 on failure. A goal event adds 15 more, and every value is clamped to 0 through 99.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Match.Events;
using UnityEngine;

namespace Assets.Scripts.Models.Match.Observers
{
    public class PlayerPerformanceObserver : MatchObserver
    {
        private const int STARTING_FORM = 60;
        private const int FORM_AWARDED_FOR_GOAL = 15;
        private const float BASE_FORM_INCREASE = 3;

        public PlayerPerformanceObserver() {
        }

        /// <summary>
        /// Setup match.
        /// </summary>
        /// <param name="match"></param>
        public override void SetUp(IMatch match)
        {
            base.SetUp(match);
            var allPlayers = new List<MatchPlayer>();
            allPlayers.AddRange(match.HomeTeam.AllPlayers.Values);
            allPlayers.AddRange(match.AwayTeam.AllPlayers.Values);
            foreach(var matchPlayer in allPlayers)
                SetForm(matchPlayer, STARTING_FORM);
        }

        public override void HandleMatchTick(int currentMatchTime)
        {
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            var args = evt.Args as ProcessableMatchEventArgs;

            if (args != null) {
                float increaseModifier = args.Success ? 1 : -1;
                increaseModifier = increaseModifier * BASE_FORM_INCREASE;
                IncrementForm(evt.PrimaryPlayer, increaseModifier);
            }

            // A goal event that also carries processable args gets both changes, for example 60 +
            // 3 + 15 = 78.
            if (evt.EventType == "goal")
                IncrementForm(evt.PrimaryPlayer, FORM_AWARDED_FOR_GOAL);
        }

        /// <summary>
        /// Changes the player's form by the given delta.
        /// </summary>
        private float IncrementForm(MatchPlayer player, float delta)
        {
            return SetForm(player, GetForm(player) + delta);
        }

        /// <summary>
        /// Giver a player's MatchPlayer modal return the form.
        /// </summary>
        private float GetForm(MatchPlayer player)
        {
            return player.FormLevel;
        }

        /// <summary>
        /// Set form level using the match player mapping.
        /// </summary>
        private float SetForm(MatchPlayer player, float form)
        {
            // Clamping happens on every write, so 97 after a successful action becomes 99 rather
            // than 100; the stored value is returned.
            return player.FormLevel = Mathf.Clamp(form, 0.0f, 99.0f);
        }
    }
}
