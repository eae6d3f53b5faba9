/*
 * Builds the shop screen. When the IAP controller has no store controller, it forces the Rewards
 * tab, disables the investment button until initialisation succeeds and shows a retry popup. It
 * then clones the hidden upgrade template once for each saved upgrade model under the template's
 * parent. It opens the tab whose index equals the Destination value. Last, it hides the rewards
 * icon if the daily reward was claimed less than a day ago.
 */
using System;
using Assets.Scripts.Database.SaveGame;
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.Events;

namespace Assets.Scripts.Views {
    public class ShopViewController : BaseViewController<ShopView> {

        /// <summary>
        /// The ordinal is passed directly to ActivateTab as the tab index: Upgrades 0, Rewards 1,
        /// IAP 2.
        /// </summary>
        public enum Destination {
            Upgrades,
            Rewards,
            IAP
        };

        private PopupViewController popup;

        public ShopViewController(ShopViewController.Destination destination = ShopViewController.Destination.Upgrades) {
            
            //Check for the IAP store
            if(Main.iapController.controller == null){
                //Can't reach the IAP store
                destination = Destination.Rewards;
                View.investmentButton.interactable = false;

                Main.iapController.OnInitSuccess += () => {
                    View.investmentButton.interactable = true;  //Don't just open them in case they were on another screen
                };
                
                //Show retry message
                popup = new PopupViewController("Shop Error", "We could not connect to the app store to gather IAP items.\n\nPlease check your internet connection", "Retry", () => {
                    popup.Close ();
                    Main.iapController.AttemptInitRetry();
                });
            }

            View.close.onClick.AddListener(Close);

            // Only the clones are shown, and each clone is made active again before it is set up.
            View.upgradeElementTemplate.gameObject.SetActive(false);

            SaveGameData saveGameData = SaveGameData.Instance;
            var allUpgradeModels = saveGameData.Upgrades.AllModels;

            foreach (var upgradeModel in allUpgradeModels) {
                var newUpgrade = UnityEngine.Object.Instantiate(View.upgradeElementTemplate);
                newUpgrade.gameObject.SetActive(true);
                // Passing false keeps the clone's local transform values, so the clone takes its
                // place under the parent's layout.
                newUpgrade.transform.SetParent(View.upgradeElementTemplate.transform.parent, false);
                newUpgrade.Setup(upgradeModel);
            }

            View.tabContainer.ActivateTab((int)destination);

            UpdateRewardCount();
        }

        

        protected override string ViewResourcePath {
            get {
                return "ShopView";
            }
        }

        private void UpdateRewardCount() {
            // A missing key gives an empty string, and then the icon is left as it is.
            string lastRewardClaimDate = PlayerPrefs.GetString("last-daily-reward-date", string.Empty);

            if (!string.IsNullOrEmpty(lastRewardClaimDate)) {
                // A stored string that cannot be parsed makes Convert.ToDateTime throw.
                DateTime lastRewardClaimed = Convert.ToDateTime(lastRewardClaimDate);

                var rewardTimeSpan = DateTime.Now.Subtract(lastRewardClaimed);
                // Days counts whole days: a claim 23 hours ago gives 0 and hides the icon, while
                // one 25 hours ago gives 1 and leaves the icon as it is.
                if (rewardTimeSpan.Days < 1) {
                    View.rewardsIcon.SetActive(false);
                }
            }

        }
    }
}
