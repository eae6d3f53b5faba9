/*
 * Holds a finished match's two teams and goal counts, and works out the result from the goals.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Models.Match.Observers;
using Match;

namespace Assets.Scripts.Models.Match
{
    public class MatchReport
    {
        public MatchReport()
        {
        }

        public Team HomeTeam { get; private set; }
        public Team AwayTeam { get; private set; }
        public int HomeGoals { get; private set; }
        public int AwayGoals { get; private set; }
        /// <summary>
        /// Compares goals only. Example: 2-1 gives HomeWin, 1-2 AwayWin and 1-1 Draw.
        /// </summary>
        public MatchResult Result
        {
            get
            {
                if (HomeGoals > AwayGoals)
                {
                    return MatchResult.HomeWin;
                }
                else if (HomeGoals < AwayGoals)
                {
                    return MatchResult.AwayWin;
                }
                else
                {
                    return MatchResult.Draw;
                }
            }
        }
    }
}
