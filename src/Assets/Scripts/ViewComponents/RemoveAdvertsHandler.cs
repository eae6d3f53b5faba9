/*
 * Handles the remove-adverts product. A completed or restored purchase sets a PlayerPrefs flag,
 * logs an analytics success event and hides this object. The object also hides itself on Start
 * when the flag is already set. A failure shows a popup unless the user cancelled, and always logs
 * a failure event. The purchase-restored listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Events;
using Assets.Scripts.Views;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

namespace Assets.Scripts.ViewComponents {
    public class RemoveAdvertsHandler : PurchaseHandler {
    
        /// <summary>
        /// PlayerPrefs key where 1 means adverts are removed. Any other value, including the
        /// default 0 when unset, counts as not removed.
        /// </summary>
        public const string ADVERTS_REMOVED_KEY = "removed-adverts";
        public const string ADVERTS_PRODUCT_ID = "remove.adverts";
    
        public void Start() {
            GameEvents.OnPurchaseRestored.Add(HandlePurchaseRestored);
            bool hasRemovedAdverts = PlayerPrefs.GetInt(ADVERTS_REMOVED_KEY, 0) == 1;
            // Deactivating does not trigger OnDestroy, so the restore listener added above stays
            // registered while the object is hidden.
            gameObject.SetActive(!hasRemovedAdverts);
        }
    
        public override void HandlePurchase(Product product) {
            // Purchases of other products are ignored entirely, with no flag, popup or event.
            if (product.definition.id == ADVERTS_PRODUCT_ID) {
                PlayerPrefs.SetInt(ADVERTS_REMOVED_KEY, 1);
                var parameters = new Dictionary<string, object> {
                    {"id", product.definition.id},
                    {"receipt", product.receipt},
                    {"type", product.definition.type.ToString()}
                };
                Analytics.CustomEvent("IAP-Success", parameters);
                new PopupViewController("Purchase Success", "Thank you for purchasing this product. Adverts will no longer be shown after matches", "OK");
                gameObject.SetActive(false);
            }
        }

        public override void HandlePurchaseFailed(Product product, PurchaseFailureReason reason) {
            if (reason != PurchaseFailureReason.UserCancelled) {
                new PopupViewController("Purchase Failed", "You were not charged for this. Please try again.", "OK");
            }
            var parameters = new Dictionary<string, object> {
                {"id", product.definition.id},
                {"reason", reason.ToString()},
                {"type", product.definition.type.ToString()}
            };
            Analytics.CustomEvent("IAP-Fail", parameters);
        }

        private void HandlePurchaseRestored(Product product) {
            // A restored product counts only with a receipt, and unlike a direct purchase no popup
            // is shown.
            if (product.definition.id == ADVERTS_PRODUCT_ID && product.hasReceipt) {
                PlayerPrefs.SetInt(ADVERTS_REMOVED_KEY, 1);
                gameObject.SetActive(false);
                var parameters = new Dictionary<string, object> {
                    {"id", product.definition.id},
                    {"receipt", product.receipt},
                    {"type", product.definition.type.ToString()}
                };
                Analytics.CustomEvent("IAP-Success", parameters);
            }
        }

        void OnDestroy() {
            GameEvents.OnPurchaseRestored.Remove(HandlePurchaseRestored);
        }
    }
}
