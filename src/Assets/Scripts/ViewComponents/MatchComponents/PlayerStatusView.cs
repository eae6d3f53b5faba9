/*
 * Draws one player's live match row: name, portrait, position or Bench, energy and banter bars,
 * card icons, and boost and banter buttons. A second panel shows the player's stats. Setup binds
 * the player and wires the buttons. Refresh redraws everything from the model and is called by the
 * owner each tick. Deactivate disables the buttons until the next Refresh. The toggle button swaps
 * the main and stats panels.
 */
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match;
using Assets.Scripts.ViewComponents.TeamManagement;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{

    public class PlayerStatusView : MonoBehaviour
    {

        [SerializeField]
        Text nameText;

        [SerializeField]
        Text positionText;

        [SerializeField]
        PlayerPortraitView portrait;

        [SerializeField]
        Image energyBar;

        /// <summary>
        /// Optional, like banterButton; when it is not assigned, banter display and banter input
        /// are skipped.
        /// </summary>
        [SerializeField]
        Image banterBar;

        [SerializeField]
        GameObject yellowCard1;

        [SerializeField]
        GameObject yellowCard2;

        [SerializeField]
        GameObject redCard;

        [SerializeField]
        Button boostButton;

        [SerializeField]
        Button banterButton;

        [SerializeField]
        Button toggleButton;

        [SerializeField]
        CanvasGroup mainInfo;

        [SerializeField]
        CanvasGroup statsInfo;

        [SerializeField]
        StatViewController statsViewController;

        /// <summary>
        /// Raised with the banter type and player after a successful banter; the live list uses it
        /// to count banter.
        /// </summary>
        public Action<int, MatchPlayer> OnBanterGiven;

        MatchPlayer player;

        public void Setup(MatchPlayer matchPlayer)
        {

            player = matchPlayer;

            nameText.text = player.Player.ToString();
            portrait.Setup(player.Player.FaceData, player.Team.TeamColor);
            if (banterButton != null)
            {
                banterButton.onClick.AddListener(HandleBanterButtonClicked);
            }
            toggleButton.onClick.AddListener(Toggle);

            statsViewController.SetPlayer(matchPlayer.Player);
            // Starts with the stats panel hidden, so Toggle's first press shows stats, because
            // mainInfo still reads as interactable.
            CanvasGroupHelper.Out(statsInfo, true);

            Refresh();
        }

        public void Refresh()
        {

            positionText.text = player.IsOnField ? player.Position.ToString() : "Bench";
            // Energy and banter are treated as 0–100 values. For example, energy 75 fills the bar
            // to 0.75.
            energyBar.fillAmount = player.Player.Energy / 100f;
            if (banterBar != null)
            {
                banterBar.fillAmount = player.BanterLevel / 100f;
            }
            redCard.SetActive(player.HasRedCard);
            // Each icon matches an exact booking count, so two bookings show only the second
            // yellow icon, not both.
            yellowCard1.SetActive(player.NumberOfBookings == 1);
            yellowCard2.SetActive(player.NumberOfBookings == 2);
            if (banterButton != null)
            {
                // Banter can be used only from level 25 up.
                banterButton.interactable = player.BanterLevel >= 25;
            }
            // Re-enables boost after a pause's Deactivate, so any Refresh undoes it.
            boostButton.interactable = true;

        }

        public void Deactivate()
        {
            if (banterButton != null)
            {
                banterButton.interactable = false;
            }
            boostButton.interactable = false;
        }

        private void HandleBanterButtonClicked()
        {

            var banterType = player.GetCurrentBanterTypeAvailable();
            // A type of 0 or less means no banter is available. The click then changes nothing and
            // raises no event.
            if (banterType > 0)
            {
                player.ApplyBanterBonus();
                OnBanterGiven?.Invoke(banterType, player);
                Refresh();
            }

        }

        void Toggle()
        {
            // The main panel's interactable flag serves as the current state: when main is not
            // interactable, main is shown and stats are hidden.
            bool showMain = !mainInfo.interactable;
            if (showMain)
            {
                CanvasGroupHelper.In(mainInfo);
                CanvasGroupHelper.Out(statsInfo);
            }
            else
            {
                CanvasGroupHelper.Out(mainInfo);
                CanvasGroupHelper.In(statsInfo);
            }
        }

    }

}
