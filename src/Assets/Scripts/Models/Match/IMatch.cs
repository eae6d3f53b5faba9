using System;
using System.Collections.Generic;
using Assets.Scripts.Config;
using Assets.Scripts.Models.Match.Events;

namespace Assets.Scripts.Models.Match
{
    public interface IMatch
    {
        event Action<IMatch, MatchTeam> OnGoalScored;

        MatchTeam HomeTeam { get; }
        MatchTeam AwayTeam { get; }
        MatchTeam AttackingTeam { get; }
        int MatchSecondsPassed { get; }
        MatchConfig Config { get; }
        Dictionary<MatchTeam, int> Score { get; }

        /// <summary>
        /// One follow-up event per tick; a later call overwrites an unconsumed one.
        /// </summary>
        void SetNextEvent(MatchEvent evt);
        /// <summary>
        /// time is in match seconds, compared against MatchSecondsPassed.
        /// </summary>
        void ScheduleEvent(MatchEvent matchEvent, int time);
    }
}
