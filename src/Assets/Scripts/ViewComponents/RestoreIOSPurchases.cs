/*
 * Asks the Apple store extension to restore earlier transactions on iPhone, macOS and tvOS players
 * and logs whether it succeeded. On other platforms RestoreTransactions does nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Scripts.ViewComponents {
    public class RestoreIOSPurchases : MonoBehaviour {
        public void RestoreTransactions() {
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.tvOS) {
                IAppleExtensions apple = UnityEngine.Purchasing.IAPButton.IAPButtonStoreManager.Instance.ExtensionProvider.GetExtension<IAppleExtensions>();
                apple.RestoreTransactions(OnTransactionsRestored);                
            }
        }

        private void OnTransactionsRestored(bool success) {
            Debug.Log("Transactions restored " + success);
        }
    }
}
