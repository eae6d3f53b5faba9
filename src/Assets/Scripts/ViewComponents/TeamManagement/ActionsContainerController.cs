using System;
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models.Match;
using UnityEngine;

namespace Assets.Scripts.ViewComponents.TeamManagement
{
    /// <summary>
    /// Offers paid actions for one match player. A purchase applies its effect, spends the coins,
    /// then refreshes which buttons are visible.
    /// </summary>
    public class ActionsContainerController : MonoBehaviour
    {
        [SerializeField]
        private BuyButton energyDrinkButton;
        [SerializeField]
        private BuyButton taxiButton;
        [SerializeField]
        private BuyButton magicSprayButton;

        private MatchPlayer model;

        public event Action OnActionCompleted;

        private void Awake()
        {
            // Costs are assigned before each Refresh call.
            energyDrinkButton.cost = GameConstants.ENERGY_DRINK;
            taxiButton.cost = GameConstants.TAXI;
            magicSprayButton.cost = GameConstants.MAGIC_SPRAY;
            energyDrinkButton.Refresh();
            taxiButton.Refresh();
            magicSprayButton.Refresh();

            energyDrinkButton.OnPurchaseRequested += HandleEnergyDrinkRequested;
            taxiButton.OnPurchaseRequested += HandleTaxiRequested;
            magicSprayButton.OnPurchaseRequested += HandleMagicSprayRequested;
        }

        public void SetPlayer(MatchPlayer player)
        {
            // SetPlayer must run before any purchase, because every handler uses model.
            model = player;

            // Only offer the actions that would change something for this player
            energyDrinkButton.gameObject.SetActive(player.Player.Energy < 100);
            taxiButton.gameObject.SetActive(!player.IsAtMatch);
            magicSprayButton.gameObject.SetActive(player.Player.IsInjured);
        }

        private void HandleEnergyDrinkRequested()
        {
            model.Player.RefillEnergy();
            CompleteAction(GameConstants.ENERGY_DRINK, "energy-drink");
        }

        private void HandleTaxiRequested()
        {
            model.ArriveAtMatch();
            CompleteAction(GameConstants.TAXI, "taxi");
        }

        private void HandleMagicSprayRequested()
        {
            model.Player.ClearInjuries();
            CompleteAction(GameConstants.MAGIC_SPRAY, "magic-spray");
        }

        private void CompleteAction(int cost, string reason)
        {
            // The reason string is passed to SpendCoins along with the cost.
            SaveGameData.Instance.User.SpendCoins(cost, reason);
            // Re-evaluates the buttons so one whose action no longer applies is hidden, e.g. the
            // energy drink once energy reaches 100.
            SetPlayer(model);

            // Listeners are told only after the coins are spent and the buttons updated.
            if (OnActionCompleted != null)
            {
                OnActionCompleted();
            }
        }
    }
}
