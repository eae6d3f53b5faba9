/*
 * Describes the effects of one event outcome. These include a spawned event, match text, momentum,
 * goals, possession, phase changes and a nested deferred outcome. The constructor turns difficulty
 * inheritance on by default, within 0 to 100.
 */
using System;

namespace Assets.Scripts.Models.Match.Events
{
    public class MatchEventOutcome
    {
        public MatchEventOutcome(int max)
        {
            Max = max;
            InheritDifficulty = true;
            InheritedDifficultyMin = 0;
            InheritedDifficultyMax = 100;
        }

        public int Max { get; set; }
        public string SpawnsEvent { get; set; }
        public String MatchText { get; set; }
        public int MomentumShift { get; set; }
        public bool GoalScored { get; set; }
        public bool GoalConceded { get; set; }
        public bool TurnoverPosession { get; set; }
        public int ChangeInPhaseOfPlay { get; set; }
        public bool ReverseToParentEvent { get; set; }
        public MatchEventOutcome DeferredOutcome { get; set; }
        public bool SetPhaseOfPlay { get; set; }
        Position setPhaseOfPlayTo;
        /// <summary>
        /// Assigning this property also sets SetPhaseOfPlay to true, even when the assigned value
        /// is the default. Setting SetPhaseOfPlay to false afterwards clears the flag but keeps the
        /// stored position.
        /// </summary>
        public Position SetPhaseOfPlayTo
        {
            get { return setPhaseOfPlayTo; }
            set { SetPhaseOfPlay = true; setPhaseOfPlayTo = value; }
        }
        public bool InheritDifficulty { get; set; }
        public int InheritedDifficultyMin { get; set; }
        public int InheritedDifficultyMax { get; set; }
    }
}
