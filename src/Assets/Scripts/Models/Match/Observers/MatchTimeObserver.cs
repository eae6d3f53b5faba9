/*
 * Schedules the start, half-time and end events when a match is set up. When the half-time event
 * comes through, it runs the per-player energy change for every player of both squads, substitutes
 * included.
 */
using UnityEngine;
using Assets.Scripts.Config;
using Assets.Scripts.Models.Match.Events;

namespace Assets.Scripts.Models.Match.Observers
{
    /// <summary>
    /// Timing events for the match such as Half time, full time and any timed events
    /// that need to be executed.
    /// </summary>
    public class MatchTimeObserver : MatchObserver
    {
        public MatchTimeObserver() {
        }

        public override void SetUp(IMatch match)
        {
            base.SetUp(match);

            var startEvent = new MatchEvent("match_start");
            match.ScheduleEvent(startEvent, 0);

            // Integer division, so a length of 5401 puts half time at 2700.
            int halfTime = match.Config.Length / 2;
            var halfwayEvent = new MatchEvent("half_time");
            match.ScheduleEvent(halfwayEvent, halfTime);

            int endTime = match.Config.Length;
            var fulltimeEvent = new MatchEvent("match_end");
            match.ScheduleEvent(fulltimeEvent, endTime);
        }

        public override void HandleMatchTick(int currentMatchTime)
        { /*NA*/ }
        
        public override void HandleMatchEvent(MatchEvent evt)
        {
            if (evt.EventType == "half_time")
            {
                HalfTimeEnergyBoost(match.HomeTeam);
                HalfTimeEnergyBoost(match.AwayTeam);
            }
        }

        public override void HandleMatchEnd()
        {
            Debug.LogWarning("Not implemented");
        }

        private void HalfTimeEnergyBoost(MatchTeam team)
        {
            foreach (var playerMap in team.AllPlayers)
            {
                // Calls the energy change once per unit of GameConstants.HALF_TIME_LENGTH, so a
                // longer break gives a larger total change.
                for (int i = 0; i < GameConstants.HALF_TIME_LENGTH; i++) {
                    playerMap.Value.ChangeEnergy(false, true);
                }
            }
        }
    }
}
