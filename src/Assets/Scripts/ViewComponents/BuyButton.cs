/*
 * Drives a purchase button. It shows the cost, keeps the button's interactable state matched to
 * the user's coins, and on click either raises OnPurchaseRequested or opens the out-of-coins
 * screen. Refresh runs Awake itself if setup has not happened yet, so it works before Unity calls
 * Awake. The component subscribes to the user's currency-changed event during setup and
 * unsubscribes in OnDestroy.
 */
using System;
using UnityEngine;
using Assets.Scripts.Views;
using Assets.Scripts.Helpers;
using UnityEngine.UI;
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.ViewComponents
{
    [RequireComponent(typeof(Button))]
    public class BuyButton: MonoBehaviour
    {
        public int cost;
        public Text costText;
        /// <summary>
        /// When true, an unaffordable button stays clickable so that the click opens the
        /// out-of-coins screen. When false, an unaffordable button is disabled.
        /// </summary>
        [SerializeField] private bool displayRewards = true;
        public event Action OnPurchaseRequested;

        private User user;
        private Color defaultColor;
        private Button button;
        private bool isInitialized;
        public string productName = string.Empty;

        /// <summary>
        /// Fetches the Button on first access, so the property works even before Awake has run.
        /// </summary>
        public Button Button { get { return button = button ?? GetComponent<Button>(); }}

        private void Awake()
        {
            // Awake can run twice, once from Refresh and again from Unity. This guard stops the
            // click listener and the currency subscription from being added twice.
            if(isInitialized)
                return;

            isInitialized = true;    
            user = GenericSingleton<SaveGameData>.Instance.User;

            button = GetComponent<Button>();
            button.onClick.AddListener(HandleButtonClicked);
            defaultColor = costText.color;

            // A non-empty productName replaces the cost set in the inspector with the configured
            // product cost.
            if(!string.IsNullOrEmpty(productName))
            {
                // Calculate cost by item
                cost = GameConstants.GetProductCost(productName);
            }

            if(user != null)
            {
                user.OnCurrencyChanged += Refresh;    
            }

            Refresh();
        }

        private void OnEnable()
        {
            Refresh();
        }

        public void Refresh()
        {
            Refresh(0);
        }

        /// <summary>
        /// The change and reason parameters are not used; every refresh recomputes from the current
        /// balance.
        /// </summary>
        public void Refresh(int change = 0, string reason = "")
        {
            if(isInitialized == false)
            {
                Awake();
            }
                        
            if(user == null)
            {
                button.interactable = false;
                return;
            }

            bool canAfford = user.CanAfford(cost);
            button.interactable = (canAfford || displayRewards);
            costText.text = cost.ToString();
        }

        private void HandleButtonClicked()
        {
            bool canAfford = user.CanAfford(cost);

            if(canAfford)
            {
                if(OnPurchaseRequested != null)
                    OnPurchaseRequested();
            }
            else  if(displayRewards)
            {
                new OutOfCoinsController();
            }   
        }

        private void OnDestroy()
        {
            if(user != null)
            {
                user.OnCurrencyChanged -= Refresh;    
            }
        }
    }
}
