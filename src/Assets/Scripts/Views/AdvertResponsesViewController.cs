/*
 * Lists the players who answered a recruitment ad and signs them. The constructor skips responses
 * that have no days left, have not started yet, or have no player. It creates one row per
 * remaining response and keeps each row's GameObject keyed by its response. A sign request from a
 * row logs analytics, charges the response cost, adds the player to the team, shows the
 * player-added screen, takes the player off the response, destroys the row and saves.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents.Recruitment;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

namespace Assets.Scripts.Views
{
    public class AdvertResponsesViewController : BaseViewController<AdvertResponsesView>
    {
        private SaveGameData save = GenericSingleton<SaveGameData>.Instance;
        private Dictionary<RecruitmentAdResponse, GameObject> responseGameObjects;

        public AdvertResponsesViewController(RecruitmentAd ad)
        {
            responseGameObjects = new Dictionary<RecruitmentAdResponse, GameObject>();
            View.closeButton.onClick.AddListener(Close);

            foreach (var response in ad.Responses)
            {
                // A response is hidden until the calendar reaches its StartDate. For example, a
                // response starting on day 5 is skipped on day 4.
                if (response.DaysLeft <= 0 || save.Calendar.CurrentDay < response.StartDate || response.Player == null)
                {
                    continue;
                }

                RecruitmentAdResponseComponent row = UnityEngine.Object.Instantiate(View.responsePrefab);
                // Whether the team is full is passed once, when the list is built. Rows are not
                // set up again after a signing.
                row.Setup(response, save.User.Team.IsFull);
                row.OnSignPlayerRequested += OnSignPlayerRequested;
                responseGameObjects.Add(response, row.gameObject);
                // Passing false keeps the prefab's local layout instead of its world position
                // under the list container.
                row.transform.SetParent(View.listContainer, false);
            }
        }

        private void OnSignPlayerRequested(RecruitmentAdResponse recruitmentAdResponse)
        {
            // Analytics run before the player joins, so "team-quality" is the team overall before
            // the signing.
            Analytics.CustomEvent("player-recruited", new Dictionary<string, object>{
                { "team-quality", save.User.Team.GetOverall() },
                { "new-player-quality", recruitmentAdResponse.Player.OverallRating },
                { "ad-days-left", recruitmentAdResponse.DaysLeft },
            });
            save.User.SpendCoins(recruitmentAdResponse.Cost, "sign-player");
            save.User.Team.AddPlayer(recruitmentAdResponse.Player);
            new PlayerAddedViewController(recruitmentAdResponse.Player);
            recruitmentAdResponse.RemovePlayer();
            // The dictionary built in the constructor finds the row for this response so it can be
            // destroyed.
            UnityEngine.Object.Destroy(responseGameObjects[recruitmentAdResponse]);
            save.Save();
        }

        protected override string ViewResourcePath
        {
            get { return "AdvertResponsesView"; }
        }
    }
}
