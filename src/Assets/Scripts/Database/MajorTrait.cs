/*
 * Row type for a major trait tied to one stat, with a method that turns a player's value for that
 * stat into the percent chance of receiving the trait.
 */
using SQLite;
using UnityEngine;

namespace Assets.Scripts.Database
{
    public class MajorTrait
    {
        public MajorTrait()
        {
        }

        public MajorTrait(string name, string description, string iconName = null)
        {
            this.Name = name;
            this.Description = description;
            this.IconName = iconName;
        }

        [PrimaryKey, AutoIncrement, Unique]
        public int ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string IconName { get; set; }

        public string AssociatedStat { get; set; }

        public int AssociatedStatMinValue { get; set; }

        public int ChanceAtLowerLimit { get; set; }

        public int ChanceAtUpperLimit { get; set; }

        /// <summary>
        /// Below the minimum the chance is 0. From the minimum up to 100 it rises linearly from
        /// ChanceAtLowerLimit to ChanceAtUpperLimit and is truncated. Example: minimum 60, chances
        /// 10 and 50, stat 80 gives t 0.5 and a chance of 30. Stat values above 100 get the upper
        /// chance.
        /// </summary>
        public int GetChanceOfTraitWithStatValue(int statValue)
        {
            if (statValue < this.AssociatedStatMinValue)
            {
                return 0;
            }
            var percentBetweenLimits = Mathf.InverseLerp(this.AssociatedStatMinValue, 100, statValue);

            return (int)Mathf.Lerp(this.ChanceAtLowerLimit, this.ChanceAtUpperLimit, percentBetweenLimits);
        }
    }
}
