/*
 * Save-file migration step that replaces coach flags on the user with upgrade levels.
 */
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Database.SaveGame.Migrations
{
    public static class v1_0_to_v1_1
    {
        public static void CoachesToUpgrades(SaveGameData save)
        {
            var coachIdUpgradeIdMap = new Dictionary<string, string>();
            // Iterates a copy of the flags so that removing a flag inside the loop is allowed.
            // Each flag found in the map raises its mapped upgrade from level 0 to 1, leaves
            // higher levels untouched, and is then removed.
            foreach (var coachId in save.User.Flags.ToList())
            {
                if (coachIdUpgradeIdMap.ContainsKey(coachId))
                {
                    string upgradeId = coachIdUpgradeIdMap[coachId];
                    Upgrade upgrade = save.Upgrades.AllModels.FirstOrDefault(u => u.UpgradeID == upgradeId);
                    if (upgrade.Level == 0)
                    {
                        upgrade.Level = 1;
                    }
                    save.User.Flags.Remove(coachId);
                }
            }
        }
    }
}
