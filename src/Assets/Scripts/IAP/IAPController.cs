/*
 * Sets up Unity IAP with one non-consumable and four consumable products as soon as it is
 * constructed, and acts as the store listener. A failed initialisation retries automatically a
 * limited number of times. A successful one stores the controller and raises OnInitSuccess.
 * Purchases with a receipt for the ad-removal product are recorded in PlayerPrefs and reported to
 * Unity Analytics.
 */
using Assets.Scripts.Events;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Assets.Scripts.IAP
{
    public class IAPController : IStoreListener
    {
        public IAPController()
        {
            InitStore();
        }

        /// <summary>
        /// Stays null until OnInitialized runs, which OnInitSuccess signals.
        /// </summary>
        public IStoreController controller;
        private IExtensionProvider extensions;
        private int initRetryAttempts = 0;

        public event Action OnInitSuccess;

        /// <summary>
        /// Manually attempt another iap init retry
        /// </summary>
        public void AttemptInitRetry()
        {
            // Clearing the counter gives the automatic retries in OnInitializeFailed a fresh
            // allowance.
            initRetryAttempts = 0;
            InitStore();
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.controller = controller;
            this.extensions = extensions;
            OnInitSuccess?.Invoke();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // The check runs before the increment, so counts 0 through 3 each retry. That makes
            // four automatic retries and five attempts in all before failures are left alone.
            if (initRetryAttempts <= 3)
            {
                initRetryAttempts++;
                InitStore();
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Product p = e.purchasedProduct;

            switch (p.definition.id)
            {
                case "remove.adverts":
                    if (p.hasReceipt)
                    {
                        // The flag is kept in PlayerPrefs so the ad removal lasts across sessions.
                        // The restore event is dispatched for any receipt-bearing purchase of this
                        // product.
                        PlayerPrefs.SetInt("removed-adverts", 1);
                        GameEvents.OnPurchaseRestored.Dispatch(p);
                        Analytics.CustomEvent("IAP-Success", new Dictionary<string, object>
                        {
                            {"id", p.definition.id},
                            {"receipt", p.receipt},
                            {"type", p.definition.type.ToString()},
                        });
                    }
                    break;
            }

            // Complete is returned for every product, including the coin packs that have no case
            // here, so the store treats each purchase as finished.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Analytics.CustomEvent("IAP-Fail", new Dictionary<string, object>
            {
                {"id", product.definition.id},
                {"reason", reason.ToString()},
                {"type", product.definition.type.ToString()},
            });
        }

        /// <summary>
        /// Each call builds a new configuration and starts a new initialisation with this object as
        /// the listener.
        /// </summary>
        private void InitStore()
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct("remove.adverts", ProductType.NonConsumable);
            builder.AddProduct("coins.500", ProductType.Consumable);
            builder.AddProduct("coins.1000", ProductType.Consumable);
            builder.AddProduct("coins.2500", ProductType.Consumable);
            builder.AddProduct("coins.5000", ProductType.Consumable);
            UnityPurchasing.Initialize(this, builder);
        }
    }
}
