/*
 * Shows the save game user's coin count in the attached Text and refreshes it whenever the user
 * raises OnCurrencyChanged. It unsubscribes on destroy.
 */
using UnityEngine;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents {
    [RequireComponent (typeof (Text))]
    public class CurrencyIndicator : MonoBehaviour {
        private Text currencyText;
        private User user;

        private void Awake() {
            currencyText = GetComponent<Text>();
            user = SaveGameData.Instance.User;
            if (user != null) {            
                user.OnCurrencyChanged += UpdateCurrency;
                UpdateCurrency();
            }
        }

        /// <summary>
        /// The change and reason arguments are ignored and the text always shows the current total.
        /// The defaults let Awake call it with no arguments.
        /// </summary>
        private void UpdateCurrency(int change = 0, string reason = "") {
            currencyText.text = user.Coins.ToString();
        }

        void OnDestroy() {
            if (user != null) {
                user.OnCurrencyChanged -= UpdateCurrency;
            }
        }
    }
}
