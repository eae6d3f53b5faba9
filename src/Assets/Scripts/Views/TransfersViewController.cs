/*
 * Runs the transfers screen. It shows the user's running recruitment advert or a button to buy
 * one, lists that advert's current responses as rows, and opens a detail popup per response with
 * scout and sign buttons. Buying, scouting and signing spend coins. Buying and signing then save
 * and call Refresh, which rebuilds the screen from the save data.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents.Recruitment;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class TransfersViewController : BaseViewController<TransfersView>
    {
        private SaveGameData save = GenericSingleton<SaveGameData>.Instance;
        /// <summary>
        /// Holds the rows built by the last Refresh, kept so that the next Refresh can destroy them
        /// first.
        /// </summary>
        private List<GameObject> responseRows = new List<GameObject>();
        /// <summary>
        /// Set by ShowResponseDetails. The scout and sign handlers act on it, so the popup must
        /// have been opened first.
        /// </summary>
        private RecruitmentAdResponse selectedResponse;

        public TransfersViewController()
        {
            View.closeButton.onClick.AddListener(Close);
            View.newAdvertButton.OnPurchaseRequested += HandleNewAdvertRequested;
            View.scoutPlayerButton.OnPurchaseRequested += HandleScoutRequested;
            View.signPlayerButton.OnPurchaseRequested += HandleSignRequested;
            View.activeAdvert.GetComponent<Button>().onClick.AddListener(HandleActiveAdvertClicked);
            View.teamNameText.text = save.User.Team.Name;

            Refresh();
        }

        protected override string ViewResourcePath
        {
            get { return "TransfersView"; }
        }

        private void Refresh()
        {
            // The active advert is the first one with days left; an advert at 0 days counts as
            // finished.
            var ad = save.RecruitmentAds.AllModels.FirstOrDefault(a => a.DaysLeft > 0);

            View.placeholderAd.SetActive(ad == null);
            View.newAdvertButton.gameObject.SetActive(ad == null);
            View.activeAdvert.SetActive(ad != null);
            // Closed on every refresh, so after a purchase or a signing the popup shows no stale
            // details.
            View.responseDetailsPopup.SetActive(false);

            // Old rows are removed before the early return, so with no active advert the list is
            // empty.
            responseRows.ForEach(Object.Destroy);
            responseRows.Clear();

            if (ad == null)
            {
                return;
            }

            var today = save.Calendar.CurrentDay;
            // A response shows once its start date has come, as long as it has days left and a
            // player. For example, on day 10 a response starting on day 12 stays hidden.
            var responses = ad.Responses
                .Where(r => r.StartDate <= today && r.DaysLeft > 0 && r.Player != null)
                .ToList();

            View.noResponsesYet.SetActive(responses.Count == 0);
            View.responsesTextLabel.text = responses.Count + " responses, " + ad.DaysLeft + " days left";

            foreach (var response in responses)
            {
                var row = Object.Instantiate(View.responsePrefab);
                row.Setup(response, save.User.Team.IsFull);
                // A row's sign button opens the detail popup; the signing itself happens from the
                // popup.
                row.OnSignPlayerRequested += ShowResponseDetails;
                // Passing false keeps the prefab's local layout rather than its world position
                // under the container.
                row.transform.SetParent(View.responseContainer, false);
                responseRows.Add(row.gameObject);
            }
        }

        private void HandleActiveAdvertClicked()
        {
            var ad = save.RecruitmentAds.AllModels.FirstOrDefault(a => a.DaysLeft > 0);
            new AdvertResponsesViewController(ad).OnClose += Refresh;
        }

        private void HandleNewAdvertRequested()
        {
            var selectAdType = new SelectRecruitmentAdTypeViewController();
            selectAdType.OnAdChosen += HandleAdChosen;
        }

        private void HandleAdChosen(RecruitmentAdConfig config)
        {
            // Checked before anything changes, so an unaffordable advert leaves coins and data as
            // they were.
            if (!save.User.CanAfford(config.Cost))
            {
                new OutOfCoinsController();
                return;
            }

            save.User.SpendCoins(config.Cost, "recruitment-ad");

            var ad = new RecruitmentAd
            {
                DaysLeft = config.Duration,
                AverageQuality = config.AverageQuality
            };
            save.RecruitmentAds.Add(ad);
            // Generated after the advert is stored, with today as the base that Refresh compares
            // StartDate against.
            ad.GenerateResponses(config.ResponseCount, save.Calendar.CurrentDay);
            save.AddModels(ad.Responses.Select(r => r.Player));
            save.AddModels(ad.Responses);
            save.Save();

            Refresh();
        }

        private void ShowResponseDetails(RecruitmentAdResponse response)
        {
            selectedResponse = response;
            var player = response.Player;

            View.responseDetailsPopup.SetActive(true);
            View.responsePortrait.Setup(player.FaceData);
            View.responsePlayerName.text = player.FirstName + " " + player.LastName;
            View.responsePlayerAge.text = player.Age.ToString();
            View.responsePlayerNickname.text = player.Nickname;
            View.responsePlayerOccupation.text = player.Occupation;
            // The popup always shows the range, even once scouted, while the row switches to the
            // exact rating.
            View.respponseOverallRatingText.text = response.LowerOverallRating + " - " + response.UpperOverallRating;

            View.scoutReport.SetActive(response.Scouted);
            if (response.Scouted)
            {
                var bestStat = player.Stats.BestStat();
                View.scoutReportBestStatText.text = bestStat.Name + ": " + bestStat.GetCurrentValue();
            }

            View.scoutPlayerButton.cost = GameConstants.GetScoutingCost();
            View.scoutPlayerButton.Refresh();
            View.scoutPlayerCostText.text = View.scoutPlayerButton.cost.ToString();
            // Scouting is offered once; the redraw after scouting hides this button.
            View.scoutPlayerButton.gameObject.SetActive(!response.Scouted);

            View.signPlayerButton.cost = response.Cost;
            View.signPlayerButton.Refresh();
            View.signPlayerCostText.text = response.Cost.ToString();
            View.signPlayerButton.gameObject.SetActive(!save.User.Team.IsFull);
        }

        private void HandleScoutRequested()
        {
            selectedResponse.Scouted = true;
            save.User.SpendCoins(GameConstants.GetScoutingCost(), "scout-player");
            ShowResponseDetails(selectedResponse);
        }

        private void HandleSignRequested()
        {
            var response = selectedResponse;

            save.User.SpendCoins(response.Cost, "sign-player");
            save.User.Team.AddPlayer(response.Player);
            new PlayerAddedViewController(response.Player);
            // Runs after the player has joined the team and been announced, since both of those
            // steps read response.Player.
            response.RemovePlayer();
            save.Save();

            Refresh();
        }
    }
}
