/*
 * Shows one player's card: basic info, stat rows, trait badges, a status icon and buttons to
 * release, redesign or cure the player. The constructor builds everything from the Player model in
 * one pass. It sets button visibility from squad size, the save's user, team ownership and
 * allowActions. Release and a completed redesign change the player and then raise OnPlayerUpdated
 * so the caller can react.
 */
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.Models;
using Assets.Scripts.Helpers;
using Assets.Scripts.ViewComponents;
using System;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Database;
using Assets.Scripts.Flows;
using System.Linq;

namespace Assets.Scripts.Views
{
    public class PlayerCardViewController : BaseViewController<PlayerCardView>
    {
        private Player model;
        /// <summary>
        /// Holds the latest popup so the confirm lambdas in OnInjuriesClicked and
        /// HandleReleaseClicked can close it.
        /// </summary>
        private PopupViewController popup;

        public PlayerCardViewController(Player player, bool allowActions = false)
        {

            this.model = player;
            this.RefreshBasicInfo();
            // Clears whatever the container already holds. Rows are then added as Overall (the
            // only one with its star shown), Banter, and the six scaled stats in the listed order.
            this.EmptyContainer(View.statsContainer);

            var overall = MonoBehaviour.Instantiate(View.basicStatView);
            overall.transform.SetParent(View.statsContainer, false);
            overall.SetStatModel("Overall", player.OverallRating);
            overall.star.gameObject.SetActive(true);

            var banter = MonoBehaviour.Instantiate(View.basicStatView);
            banter.transform.SetParent(View.statsContainer, false);
            banter.SetStatModel("Banter", player.Banter);

            var scaledStats = model.Stats.GetStatByNames("Shooting", "Passing", "Dribbling", "Tackling", "Stamina", "Goalkeeping");
            foreach (var s in scaledStats)
            {
                var statView = MonoBehaviour.Instantiate(View.scaledStatPrefab);
                statView.SetStatModel(s);
                statView.transform.SetParent(View.statsContainer, false);
            }

            this.EmptyContainer(View.traitContainer);
            foreach (var trait in model.MajorTraits)
            {
                var traitView = MonoBehaviour.Instantiate(View.majorTraitViewPrefab);
                traitView.SetTrait(trait);
                traitView.transform.SetParent(View.traitContainer, false);
            }

            foreach (var trait in model.MinorTraits)
            {
                var traitView = MonoBehaviour.Instantiate(View.minorMajorTraitViewPrefab);
                traitView.SetTrait(trait);
                traitView.transform.SetParent(View.traitContainer, false);
            }
            // Release needs more than Team.MIN_PLAYER_COUNT players, so releasing one never leaves
            // the squad below that minimum. When a user exists, the line below replaces this
            // result and also requires the user's own player to be set and to differ from this
            // one.
            View.release.gameObject.SetActive(player.Team.Players.Count > Team.MIN_PLAYER_COUNT);

            if (SaveGameData.Instance.User != null)
            {
                var currPlayer = SaveGameData.Instance.User.Player;
                View.release.gameObject.SetActive(player.Team.Players.Count > Team.MIN_PLAYER_COUNT && currPlayer != null && currPlayer != player);
            }
            View.close.onClick.AddListener(this.Close);

            // Cards for other teams, or cards opened without allowActions, hide all three action
            // buttons whatever the checks above decided. Their listeners are still attached below.
            if (!player.Team.IsUserTeam || !allowActions)
            {
                View.release.gameObject.SetActive(false);
                View.magicSpray.gameObject.SetActive(false);
                View.redesign.gameObject.SetActive(false);
            }

            View.release.onClick.AddListener(HandleReleaseClicked);
            View.redesign.OnPurchaseRequested += HandleRedesignClicked;
            View.magicSpray.OnPurchaseRequested += HandleMagicSprayClicked;
            View.magicSpray.gameObject.SetActive(player.IsInjured && player.Team.IsUserTeam && allowActions);

            // Injury takes precedence. An injured player shows the injury icon even when also
            // suspended, and only then is the injury button wired to the details popup. A
            // suspended, uninjured player shows the red card.
            if (!model.IsInjured)
            {
                View.magicSpray.gameObject.SetActive(false);
                if (model.IsSuspended)
                {
                    View.status.Activate("red-card");
                }
            }
            else
            {
                View.status.Activate("injury");
                View.InjuryButton.onClick.AddListener(OnInjuriesClicked);
            }
        }

        /// <summary>
        /// Lists each injury name on its own line and sums DaysLeft over all injuries. For example,
        /// injuries with 3 and 5 days left give "out for another 8 days".
        /// </summary>
        private void OnInjuriesClicked()
        {
            var injuriesString = model.FirstName + " is currently injured with:\n\n";
            var daysInInjury = 0;
            foreach (var injury in model.Injuries)
            { 
                injuriesString += injury.Name + "\n";
                daysInInjury += injury.DaysLeft; 
            }
            injuriesString += "\nAnd is out for another " + daysInInjury + " days";
            popup = new PopupViewController("Injury Status", injuriesString, "Close", () =>
            {
                popup.Close();
            });
        }

        /// <summary>
        /// Unity defers destruction to the end of the frame. Enumerating the transform while
        /// destroying is therefore not disturbed, and the old children linger briefly beside the
        /// new ones.
        /// </summary>
        private void EmptyContainer(Transform parent)
        {
            foreach (Transform child in parent)
            {
                MonoBehaviour.DestroyObject(child.gameObject);
            }
        }

        /// <summary>
        /// Charges 100 coins under the "magic-spray" tag after clearing the injuries and the icon.
        /// OnPlayerUpdated is not raised here.
        /// </summary>
        private void HandleMagicSprayClicked()
        {
            model.ClearInjuries();
            View.magicSpray.gameObject.SetActive(false);
            View.status.Clear();
            SaveGameData.Instance.User.SpendCoins(100, "magic-spray");
        }

        /// <summary>
        /// Called at construction and again after a redesign, so the card shows the new name and
        /// face. The portrait takes the team's primary colour.
        /// </summary>
        private void RefreshBasicInfo()
        {
            View.energy.ApplyStatValue(model.Energy);
            View.nameText.text = model.ToString();
            View.ageText.text = model.Age.ToString();
            View.occupationText.text = model.Occupation;

            View.portrait.Setup(model.FaceData, model.Team.PrimaryColor, null, 0);
        }

        /// <summary>
        /// On Yes, the player is removed from the team, from the first training slot holding them,
        /// from LastSelectedTeam and from the save's Players. A "player_leaving" notification is
        /// posted with PLAYER_NAME and TEAM_NAME filled in, then the card closes and
        /// OnPlayerUpdated fires. Cancel only closes the popup.
        /// </summary>
        private void HandleReleaseClicked()
        {
            popup = new PopupViewController("Release Player", "Are you sure you want to release " + model.FirstName + "?", "Yes", () => {
                popup.Close();
                model.Team.RemovePlayer(model);
                var save = SaveGameData.Instance;
                var slot = save.TrainingSlots.AllModels.FirstOrDefault(x => x.Player == model);
                if (slot != null)
                    slot.Player = null;
                save.User.LastSelectedTeam.Remove(model);

                var text = ContentGenerator.Instance.GetGameText().Where(x => x.Type == "player_leaving").Random();
                string body = text.Body.Replace("PLAYER_NAME", model.FirstName);
                body = body.Replace("TEAM_NAME", save.User.Team.Name);
                save.Notifications.Add(new Notifications.Notification
                {
                    Type = Notifications.NotificationType.Info,
                    CreatedDate = DateTime.Now,
                    Body = body,
                    Title = text.Title
                });
                save.Players.Delete(model);
                this.Close();
                if (OnPlayerUpdated != null)
                    OnPlayerUpdated(model);
            });
            popup.ActivateCancel("Cancel", popup.Close);
        }

        /// <summary>
        /// The 25-coin charge, the refresh and OnPlayerUpdated happen only when the flow reports
        /// completion.
        /// </summary>
        private void HandleRedesignClicked()
        {

            var flow = new RedesignPlayerFlow(this.model);
            flow.OnFlowCompleted += () => 
            {
                this.RefreshBasicInfo();
                SaveGameData.Instance.User.SpendCoins(25, "player-redesign");
                if (OnPlayerUpdated != null)
                    OnPlayerUpdated(model);
            };
        }

        /// <summary>
        /// Raised with the affected player after a release or a completed redesign.
        /// </summary>
        public event Action<Player> OnPlayerUpdated;

        protected override string ViewResourcePath
        {
            get { return "PlayerCardView"; }
        }
    }
}
