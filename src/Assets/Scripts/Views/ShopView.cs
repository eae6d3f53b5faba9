/*
 * Holds the shop screen's scene references: an upgrade row template, a tab container, a rewards
 * icon and an investment button.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.ViewComponents;
using ViewComponents.Upgrades;

namespace Assets.Scripts.Views {
    public class ShopView : CloseableView {
        public UpgradeElement upgradeElementTemplate;
        public TabContainer tabContainer;
        public GameObject rewardsIcon;
        public Button investmentButton;
    }
}
