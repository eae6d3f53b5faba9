/*
 * Lets the user pick between a minimum and a maximum number of players from one team. Each
 * eligible player not in the exclude list gets one list element, kept in selectableElements. Every
 * pick, manual or automatic, goes through ChoosePlayerHandler, which toggles membership in
 * chosenPlayers and refreshes the "count/max" label. Confirm hands the list to OnConfirmed only
 * once the minimum is met.
 */
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class PlayerPoolViewController : BaseViewController<PlayerPoolView>
    {
        private List<Player> chosenPlayers = new List<Player>();
        private int maxPlayerCount;
        private int minPlayerCount;
        private List<Player> excludeList;
        private readonly Color deSelectedColor = new Color(1, 1, 1, 0.5f);
        /// <summary>
        /// Holds only players that passed the filters in CreatePlayersList, so auto-select chooses
        /// from the set the user sees.
        /// </summary>
        private Dictionary<Player, PlayerCardListElement> selectableElements = new Dictionary<Player, PlayerCardListElement>();
        private Team team;

        public Action<List<Player>> OnConfirmed;

        public PlayerPoolViewController(Team team, int maximumPlayers = 8, int minimumPlayers = 5, List<Player> excludePlayers = null)
        {
            this.maxPlayerCount = maximumPlayers;
            this.minPlayerCount = minimumPlayers;
            this.team = team;
            this.excludeList = excludePlayers;
            View.confirm.onClick.AddListener(ConfirmClickedHandler);

            this.CreatePlayersList();
            this.UpdatePlayerCount();
            View.close.onClick.AddListener(this.Close);


            // For a single-pick pool the last character of the prefab title is dropped. The title
            // must not be empty, or Substring throws.
            if (maximumPlayers == 1)
            {
                var name = View.title.text;
                name = name.Substring(0, name.Length - 1);
                View.title.text = name;
            }
        }

        public void EnableAutoSelect()
        {
            View.extraButton.gameObject.SetActive(true);
            View.extraButton.GetComponentInChildren<Text>().text = "Auto";
            View.extraButton.onClick.AddListener(AutoSelectHandler);
        }

        /// <summary>
        /// Resets all elements and the chosen list, then makes maxPlayerCount greedy passes. Each
        /// pass picks the unchosen eligible player with the highest OverallRating / 100 × Energy.
        /// For example, a rating of 80 with energy 50 scores 40.
        /// </summary>
        private void AutoSelectHandler()
        {
            foreach (var selectable in selectableElements.Values)
                selectable.Select(false);

            chosenPlayers.Clear();

            for (var i = 0; i < maxPlayerCount; i++)
            {
                var bestRating = 0f;
                Player bestPlayer = null;
                PlayerCardListElement element = null;
                foreach (var player in selectableElements.Keys)
                {
                    if (chosenPlayers.Contains(player))
                        continue;

                    if (!player.IsEligible())
                        continue;

                    var rating = player.OverallRating / 100f * player.Energy;
                    // Because of >=, a later player wins ties and a player scoring 0 can still be
                    // picked. A pass with no candidate picks nobody, so a shortage of eligible
                    // players leaves the extra passes empty.
                    if (rating >= bestRating)
                    {
                        bestRating = rating;
                        bestPlayer = player;
                        element = selectableElements[player];
                    }
                }

                if (bestPlayer != null && element != null)
                    ChoosePlayerHandler(bestPlayer, element);
            }
        }

        private void CreatePlayersList()
        {
            foreach (var player in team.Players)
            {
                if (excludeList != null && excludeList.Contains(player))
                    continue;

                if (!player.IsEligible())
                    continue;

                var element = MonoBehaviour.Instantiate(View.elementPrefab);
                element.transform.SetParent(View.scrollArea, false);
                element.SetUp(player);
                element.OnPressed += ChoosePlayerHandler;

                this.selectableElements.Add(player, element);
            }
        }

        /// <summary>
        /// Below the minimum a click does nothing. Otherwise the controller's own list object, not
        /// a copy, is passed, and the pool stays open.
        /// </summary>
        private void ConfirmClickedHandler()
        {
            if (chosenPlayers.Count >= minPlayerCount)
            {
                if (OnConfirmed != null)
                    OnConfirmed(this.chosenPlayers);
            }
        }

        /// <summary>
        /// Tapping a chosen player deselects it. An unchosen player is added only while under
        /// maxPlayerCount, so taps at the limit are ignored.
        /// </summary>
        private void ChoosePlayerHandler(Player player, PlayerCardListElement element)
        {
            View.HideHelpText();
            if (chosenPlayers.Contains(player))
            {
                this.chosenPlayers.Remove(player);
                element.Select(false);
            }
            else if (chosenPlayers.Count < maxPlayerCount)
            {
                this.chosenPlayers.Add(player);
                element.Select(true);
            }

            this.UpdatePlayerCount();
        }

        private void UpdatePlayerCount()
        {
            // With a max of 8 and a min of 5, four picks read "4/8" in red and five read "5/8" in
            // green.
            View.playerCount.text = chosenPlayers.Count + "/" + maxPlayerCount;
            View.playerCount.color = chosenPlayers.Count >= minPlayerCount ? Color.green : Color.red;
        }

        protected override string ViewResourcePath
        {
            get { return "PlayerPoolView"; }
        }
    }
}
