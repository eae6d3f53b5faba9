/*
 * Computes a stat's current value as its base plus a level derived from accumulated XP, kept
 * within 1 to 99. Each level costs about 10% more XP than the last. GetCurrentXpCap reports an XP
 * ceiling of 20 levels until UnlockStatGrowth raises it to the levels left below 99.
 */
using UnityEngine;

namespace Assets.Scripts.Models
{
    // Every stat is modelled the same way.
    // Every stat has a base value, and an xp amount tied to it.
    // Every x xp gained, the level increases.
    // The sum of the base value + the evel is the players stat in that stat.
    public class StatModel
    {
        public const int MAX_GROWTH = 20;
        public const int XP_FOR_LEVEL_1 = 20;
        private const float NEXT_LEVEL_MODIFIER = 1.1f;

        private bool isGrowthCapped;

        public StatModel(string name, int baseValue, int xp = 0)
        {
            Name = name;
            // Only the constructor's value is clamped here; the public setter accepts any value,
            // though GetCurrentValue clamps again.
            BaseValue = Mathf.Clamp(baseValue, 1, 99);
            XP = xp;
            isGrowthCapped = true;
        }

        public string Name { get; private set; }

        public int BaseValue { get; set; }

        public int XP { get; set; }

        public int Level
        {
            get
            {
                return GetLevelFromXP(XP);
            }
        }

        public int GetCurrentValue() => Mathf.Clamp(BaseValue + Level, 1, 99);

        public int GetCurrentXpCap(int xp)
        {
            if (isGrowthCapped)
            {
                return GetXPRequiredForLevel(MAX_GROWTH);
            }

            // Once unlocked, the ceiling is the XP for the levels still needed to reach 99; a base
            // of 60 gives level 39's XP.
            return GetXPRequiredForLevel(99 - BaseValue);
        }

        private int GetLevelFromXP(int xp)
        {
            int level = 0;
            // Walks the thresholds upward. For 50 XP it passes 20 and 42 but not 66, so the level
            // is 2.
            int nextLevelXP = GetXPRequiredForLevel(1);

            while (xp >= nextLevelXP)
            {
                level++;
                nextLevelXP = GetXPRequiredForLevel(level + 1);
            }

            return level;
        }

        public float GetProgressToNextLevel()
        {
            var startExperience = GetXPRequiredForLevel(Level);
            var endExperience = GetXPRequiredForLevel(Level + 1);

            // The fraction of the way from the current level's threshold to the next. For 50 XP at
            // level 2 that is (50-42)/(66-42), about 0.33.
            return Mathf.InverseLerp(startExperience, endExperience, XP);
        }

        /// <summary>
        /// Cumulative XP needed to reach requestedLevel. Level 1 costs 20, and each later level
        /// costs the previous cost times 1.1, truncated, so the totals run 20, 42, 66, 92. Any
        /// level of 1 or below returns 20.
        /// </summary>
        private int GetXPRequiredForLevel(int requestedLevel)
        {
            int xpForLevel = XP_FOR_LEVEL_1;
            int totalXP = XP_FOR_LEVEL_1;
            for (int i = 1; i < requestedLevel; i++)
            {
                xpForLevel = (int)(xpForLevel * NEXT_LEVEL_MODIFIER);
                totalXP += xpForLevel;
            }

            return totalXP;
        }

        public void AddXP(int xp)
        {
            XP += xp;
        }

        public void UnlockStatGrowth()
        {
            isGrowthCapped = false;
        }
    }
}
