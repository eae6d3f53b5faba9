/*
 * Shows one recruitment advert option from its config (name, average quality, days and responses)
 * and prices the buy button at the config's cost. A purchase request from the button is passed on
 * as OnPurchaseRequested with the stored config.
 */
using System;
using Assets.Scripts.Config;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Recruitment
{
    public class AdvertType : MonoBehaviour
    {
        [SerializeField] private Text nameText;
        [SerializeField] private Text qualityText;
        [SerializeField] private Text durationText;
        [SerializeField] private Text responsesText;
        [SerializeField] private BuyButton buyButton;

        private RecruitmentAdConfig config;

        public event Action<RecruitmentAdConfig> OnPurchaseRequested;

        public void Setup(RecruitmentAdConfig config)
        {
            this.config = config;

            nameText.text = config.Name;
            qualityText.text = "Average quality: " + config.AverageQuality;
            durationText.text = config.Duration + " days";
            responsesText.text = config.ResponseCount + " responses";

            buyButton.cost = config.Cost;
            buyButton.Refresh();
            // Each Setup adds another handler, so calling it twice on one object raises
            // OnPurchaseRequested twice per request.
            buyButton.OnPurchaseRequested += HandlePurchaseRequested;
        }

        private void HandlePurchaseRequested()
        {
            if (OnPurchaseRequested != null)
            {
                OnPurchaseRequested(config);
            }
        }
    }
}
