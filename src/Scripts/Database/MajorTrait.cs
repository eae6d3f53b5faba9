using SQLite4Unity3d;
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
        public int ID { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string IconName { get; private set; }

        public string AssociatedStat { get; private set; }

        public int AssociatedStatMinValue { get; set; }

        public int ChanceAtLowerLimit { get; set; }

        public int ChanceAtUpperLimit { get; set; }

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
