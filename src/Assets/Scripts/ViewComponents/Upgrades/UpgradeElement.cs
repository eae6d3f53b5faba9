/*
 * Draws one upgrade row and handles buying its next level. Refresh reloads the config and works
 * out the current and next level. It writes the benefit text for non-coach upgrades and hides the
 * buy button once the level equals MaxLevel. It also rewires the button with the cost of the next
 * level. A successful click logs analytics on a first unlock, raises the level, spends coins,
 * saves, and calls Refresh again. Too few coins opens a popup instead.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents.Common;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

namespace ViewComponents.Upgrades
{
    public class UpgradeElement : MonoBehaviour
    {
        [SerializeField]
        private Text title;

        [SerializeField]
        private Text description;

        [SerializeField]
        private Text benefits;

        [SerializeField]
        private Button upgradeButton;

        [SerializeField]
        private Text costText;

        [SerializeField]
        private Text nextLevelText;

        [SerializeField]
        private GameObject upgradeToText;

        [SerializeField]
        private GameObject unlockText;

        [SerializeField]
        private GameObject maxLevelReached;

        [SerializeField]
        private IconController iconController;

        private Upgrade upgrade;
        private UpgradeConfig upgradeConfig;

        public void Setup(Upgrade upgrade)
        {
            this.upgrade = upgrade;
            Refresh();

            iconController.Clear();
            // upgradeConfig is assigned only inside Refresh, so the icon setup has to come after
            // that call.
            iconController.Activate(upgradeConfig.ID);
        }

        public void Refresh()
        {
            upgradeConfig = UpgradeConfig.Get(upgrade.UpgradeID);
            var currentLevel = upgrade.Level;
            var nextLevel = currentLevel + 1;
            // Maxed is detected by equality with MaxLevel, so the button disappears once the level
            // reaches it.
            var hasMaxLevelBeenReached = currentLevel == upgradeConfig.MaxLevel;
            var alreadyHasUpgrade = currentLevel > 0;

            title.text = upgradeConfig.Name;
            description.text = upgradeConfig.Description;

            // Example: at level 1, with benefits 10 and 20 for levels 1 and 2 and unit "%", the
            // text reads "Current: 10% → Next: 20%".
            var currentLevelBenefit = upgradeConfig.GetBenefitForLevel(currentLevel);
            var nextLevelBenefit = upgradeConfig.GetBenefitForLevel(nextLevel);
            if (!upgradeConfig.IsCoach)
            {
                if (hasMaxLevelBeenReached)
                {
                        benefits.text = "Current: " + currentLevelBenefit + upgradeConfig.BenefitUnit;
                }
                else if (alreadyHasUpgrade == false)
                {
                    // An upgrade not yet owned shows only the benefit it would give at level 1.
                    benefits.text = "" + nextLevelBenefit + upgradeConfig.BenefitUnit;
                } else {
                    benefits.text = "Current: " + currentLevelBenefit + upgradeConfig.BenefitUnit + " → Next: " +
                                    nextLevelBenefit + upgradeConfig.BenefitUnit;
                }
            }
            else
            {
                // Coach upgrades show no benefit line.
                benefits.text = "";
            }

            // Refresh runs again after each purchase. Clearing old listeners stops several
            // handlers, each holding an older cost, from firing on one click.
            upgradeButton.onClick.RemoveAllListeners();
            upgradeButton.gameObject.SetActive(!hasMaxLevelBeenReached);
            maxLevelReached.SetActive(hasMaxLevelBeenReached);
            unlockText.SetActive(!alreadyHasUpgrade);
            upgradeToText.SetActive(alreadyHasUpgrade);

            // The cost is always for the next level. It is also written to costText when the level
            // is maxed and the button is hidden.
            var cost = upgradeConfig.GetCostForLevel(nextLevel);
            if (upgradeButton.gameObject.activeSelf)
            {
                upgradeButton.interactable = true;
                upgradeButton.onClick.AddListener(() =>
                {
                    var user = GenericSingleton<SaveGameData>.Instance.User;
                    if (user.Coins >= cost)
                    {
                        // The unlock event is sent only when going from level 0 to 1.
                        if (upgrade.Level == 0) { Analytics.CustomEvent("upgrade-unlocked", new Dictionary<string, object>{
                            { "upgrade-ID", upgradeConfig.ID },
                            { "name", upgradeConfig.Name },
                        });}
                        // The button is disabled while the purchase runs. The Refresh below
                        // enables it again if another level remains.
                        upgradeButton.interactable = false;
                        upgrade.Level++;
                        // The level is raised before spending, so the spend reason names the new
                        // level, for example "upgrade-<ID>-2" when going from 1 to 2.
                        user.SpendCoins(cost, "upgrade-" + upgradeConfig.ID + "-" + upgrade.Level);
                        GenericSingleton<SaveGameData>.Instance.Save();
                        Refresh();
                    }
                    else
                    {
                        new PopupViewController("Out of Coins",
                            "You do not have enough coins to purchase this upgrade.", "Close");
                    }
                });
            }

            costText.text = "" + cost;
            nextLevelText.text = "" + nextLevel;
        }
    }
}
