/*
 * A list of outcomes whose GetOutcome returns the first one, in list order, with Max at or above
 * the value, or default when none qualifies.
 */
using System.Collections.Generic;
using Object = System.Object;
using System.Linq;

namespace Assets.Scripts.Models.Match
{
    public class OutcomeStore<TOutcome> : List<TOutcome> where TOutcome : IOutcome
    {
        public OutcomeStore() { }

        public TOutcome GetOutcome(int x) {
            foreach(var outcome in this) {
                if(x <= outcome.Max) {
                    return outcome;
                }
            }
            return default(TOutcome);
        }
    }
}
