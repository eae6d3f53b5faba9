/*
 * Holds a player's stats keyed by unique name, built by the constructor or by chained AddStat
 * calls. Name lookups, the overall rating and the best-stat search all read each StatModel's
 * current value.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Models
{
    public class StatCollection
    {
        private Dictionary<string, StatModel> stats;

        public StatCollection(params StatModel[] startingStats)
        {
            stats = new Dictionary<string, StatModel>();
            
            foreach (var stat in startingStats)
            {
                // Dictionary.Add throws on a duplicate name, and so does AddStat.
                stats.Add(stat.Name, stat);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name; GetStatByNames skips missing names
        /// instead.
        /// </summary>
        public StatModel this[string statName] { get { return stats[statName]; } }
        
        public List<StatModel> GetStatByNames(params string[] statNames)
        {
            List<StatModel> returnStats = new List<StatModel>();
            foreach (var statName in statNames)
            {
                if (stats.ContainsKey(statName))
                {
                    returnStats.Add(stats[statName]);
                }
            }

            return returnStats;
        }

        public int GetOverall()
        {
            var total = 0;

            foreach (var stat in stats)
            {
                if (stat.Key == "Banter") continue;

                total += stat.Value.GetCurrentValue();
            }

            // Banter is left out of the average
            return total / (stats.Count - 1);
        }

        public StatCollection AddStat(string name, int value, int xp = 0)
        {
            stats.Add(name, new StatModel(name, value, xp));
            return this;
        }

        /// <summary>
        /// Returns the stat with the highest current value that is not excluded, and ties keep the
        /// first one enumerated. Current values are at least 1, so null comes back only when every
        /// stat is excluded.
        /// </summary>
        public StatModel BestStat(string[] exclude = null)
        {
            int bestScore = 0;
            StatModel bestStat = null;

            foreach (var stat in stats.Values)
            {
                var statScore = stat.GetCurrentValue();

                if (exclude != null && exclude.Contains(stat.Name)) continue;
                if (statScore > bestScore)
                {
                    bestStat = stat;
                    bestScore = statScore;
                }
            }

            return bestStat;
        }

        public void UnlockStatGrowth()
        {
            foreach (var stat in stats)
            {
                stat.Value.UnlockStatGrowth();
            }
        }
    }
}
