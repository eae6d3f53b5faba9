using System;
using System.Linq;

namespace Assets.Scripts.Models.Match.Events
{
    /// <summary>
    /// Built by EventConfig.Outcomes; a default instance means no turnover, no phase change and no
    /// follow-up event.
    /// </summary>
    public class MatchEventResult
    {
        /// <summary>
        /// Describes what follows from an event in a match
        /// </summary>
        public MatchEventResult()
        {

        }

        public bool TurnoverPosession { get; set; }
        /// <summary>
        /// eg 1 would be the event advancing to the next position on the pitch,
        /// -1 would be a manouvre that back-tracked.
        /// </summary>
        public int ChangeInPhaseOfPlay { get; set; }
        /// <summary>
        /// The next event in the chain...
        /// </summary>
        public string NextEvent { get; set; }

        /// <summary>
        /// Any nonzero phase change, including -1, prints "Advance Play". A default result prints
        /// an empty string.
        /// </summary>
        public override string ToString()
        {
            return (TurnoverPosession ? "Change posesssion | " : String.Empty) + (ChangeInPhaseOfPlay != 0 ? "Advance Play |" : String.Empty) + (NextEvent != null ? "Next Event: " + NextEvent : string.Empty);
        }
    };
}
