/*
 * Handles in-app coin purchases. On success it looks up the coin amount for the product ID,
 * credits the user with an "IAP-" reason, records an analytics event and shows a thank-you popup.
 * On failure it shows an error popup unless the user cancelled, and it records a failure event in
 * every case.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;
using Assets.Scripts.Views;
using UnityEngine;
using Assets.Scripts.Helpers;
using UnityEngine.Analytics;
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.ViewComponents
{
    public class CoinsPurchaseHandler : PurchaseHandler
    {
        /// <summary>
        /// Maps each product ID to the coins it grants; the deal variant gives 750 for the 500
        /// tier. An ID missing from this table makes the lookup throw KeyNotFoundException before
        /// any coins are added.
        /// </summary>
        Dictionary<string, int> coinsCatalog = new Dictionary<string, int>()
        {
            {"coins.500", 500},
            {"coins.500.deal", 750},
            {"coins.1000", 1000},
            {"coins.2500", 2500},
            {"coins.5000", 5000}
        };

        public override void HandlePurchase(Product product)
        {
            var value = coinsCatalog[product.definition.id];
            var user = GenericSingleton<SaveGameData>.Instance.User;            
            user.AddCoins(value, "IAP-" + product.definition.id);
            Analytics.CustomEvent("IAP-Success", new Dictionary<string, object>
            {
                {"id", product.definition.id},
                {"receipt", product.receipt},
                {"type", product.definition.type.ToString()}
            });

			// user.Coins is read after AddCoins, so the popup shows the balance after the
			// purchase.
			new PopupViewController("Purchase Success", "Thank you for purchasing " + value + " coins.\n\nYou now have " + user.Coins + " coins!", "OK", null);
        }

        public override void HandlePurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            if(reason != PurchaseFailureReason.UserCancelled)
            {
            	new PopupViewController("Purchase Failed", "You were not charged for this. Please try again.", "OK", null);
            }

            Analytics.CustomEvent("IAP-Fail", new Dictionary<string, object>
            {
            	{"id", product.definition.id},
            	{"reason", reason.ToString()},
            	{"type", product.definition.type.ToString()}
            });
        }
    }
}
