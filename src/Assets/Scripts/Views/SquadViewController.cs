/*
 * Shows one team's players as cards and sends the buttons to other screens, each opened by
 * building its controller. The training button is visible only for the user's team. Pressing a
 * card opens a PlayerCardViewController. When that controller reports an update, the card is
 * destroyed if the player no longer has a team, otherwise it is refreshed. The save game is then
 * written.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents.Common;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Views {
    public class SquadViewController : BaseViewController<SquadView> {

        private Team team;

        public SquadViewController(Team team) {
            this.team = team;

            View.closeButton.onClick.AddListener(Close);
            View.league.onClick.AddListener(HandleLeagueClicked);
            View.training.onClick.AddListener(HandleTrainingClicked);
            // Training exists only for the user's own team.
            View.training.gameObject.SetActive(team.IsUserTeam);
            View.fixtures.onClick.AddListener(HandleFixturesClicked);
            View.infoButton.onClick.AddListener(HandleInfoClicked);

            foreach (var player in team.Players) {
                var playerItem = UnityEngine.Object.Instantiate(View.cardPrefab);
                playerItem.SetUp(player);
                playerItem.transform.SetParent(View.parentContainer, false);

                // The handler gets its own card element, so an update from the opened screen
                // changes only that card.
                playerItem.OnPressed += (playerObject, element) => {
                    // The flag passed in tells the card screen whether this player belongs to the
                    // user.
                    var controller = new PlayerCardViewController(playerObject, team.IsUserTeam);
                    controller.OnPlayerUpdated += (updatedPlayer) => {
                        HandlePlayerUpdated(element, updatedPlayer);
                    };
                };
            }
        }

        protected override string ViewResourcePath {
            get {
                return "SquadView";
            }
        }

        /// <summary>
        /// Building the controller is all these handlers do; the info, league and training handlers
        /// follow the same pattern.
        /// </summary>
        private void HandleFixturesClicked(){
            var fixtureController = new FixtureViewController(team);
        }

        private void HandlePlayerUpdated(PlayerCardListElement playerItem, Player player) {
            // A player with a null Team has left this squad, so the card is removed rather than
            // refreshed.
            if (player.Team == null) {
                Object.Destroy(playerItem.gameObject);
            }
            else {
                playerItem.Refresh(player);
            }

            // The save is written after every update, whether the card was removed or refreshed.
            SaveGameData.Instance.Save();
        }

        private void HandleInfoClicked() {
            var controller = new UserStatsViewController(team);
        }

        private void HandleLeagueClicked() {
            var controller = new LeagueViewController(team.Division.League);
        }

        private void HandleTrainingClicked(){
            var trainingController = new TrainingViewController();
        }
    }
}
