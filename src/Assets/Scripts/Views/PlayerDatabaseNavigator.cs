/*
 * Lets a user page through a database of random players. Start builds playersToGenerate players
 * through PlayerCreator, wires the arrow buttons and shows the first player. Each move clamps the
 * index and opens a fresh PlayerCardViewController for the current player.
 */
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class PlayerDatabaseNavigator : MonoBehaviour
    {
        [SerializeField]
        private int playersToGenerate = 100;

        [SerializeField]
        private Button leftButton;
        [SerializeField]
        private Button rightButton;

        [SerializeField]
        private Text statusLabel;
        [SerializeField]
        private PlayerCardViewController playerCardView;

        private List<Player> players;
        private int playerIndex;

        void Start()
        {
            players = new List<Player>(PlayerCreator.Instance.CreateRandomTeam(playersToGenerate, "Database").Players);

            leftButton.onClick.AddListener(HandleLeftClicked);
            rightButton.onClick.AddListener(HandleRightClicked);
            UpdateView();
        }

        private void HandleLeftClicked()
        {
            // Clamping makes the ends sticky: at index 0 a left click stays at 0, and at the last
            // index a right click stays there.
            playerIndex = Mathf.Clamp(playerIndex - 1, 0, players.Count - 1);
            UpdateView();
        }

        private void HandleRightClicked()
        {
            playerIndex = Mathf.Clamp(playerIndex + 1, 0, players.Count - 1);
            UpdateView();
        }

        private void UpdateView()
        {
            // One-based, so index 0 of 100 reads "1 of 100".
            statusLabel.text = (playerIndex + 1) + " of " + players.Count;

            new PlayerCardViewController(players[playerIndex]);
        }
    }
}
