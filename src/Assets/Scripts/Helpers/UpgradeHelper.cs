/*
 * Looks up the user's saved upgrade by id and turns a config's current level into its benefit
 * value.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models;
using System.Linq;

namespace Assets.Scripts.Helpers
{
    public static class UpgradeHelper
    {
        private static SaveGameData save = GenericSingleton<SaveGameData>.Instance;

        public static Upgrade Get(string upgradeId)
        {
            return save.Upgrades.AllModels.FirstOrDefault(u => u.UpgradeID == upgradeId);
        }
        public static int GetCurrentLevelBenefit(this UpgradeConfig config)
        {
            // An upgrade with no saved record counts as level 0.
            return config.GetBenefitForLevel(Get(config.ID)?.Level ?? 0);
        }
    }
}
