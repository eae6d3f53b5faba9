/*
 * Base for components that react to a completed or a failed in-app purchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Scripts.ViewComponents {
    public abstract class PurchaseHandler : MonoBehaviour {
        public abstract void HandlePurchase(Product product);

        public abstract void HandlePurchaseFailed(Product product, PurchaseFailureReason reason);
    }
}
