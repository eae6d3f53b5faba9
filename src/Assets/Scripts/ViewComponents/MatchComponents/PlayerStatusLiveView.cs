/*
 * Builds a live list of the user team's players during a match, creating one PlayerStatusView per
 * player under a content container. Match ticks refresh every row. Pausing through the optional
 * speed component disables the rows' action buttons, and the next tick's Refresh enables boost
 * again. Each banter a row reports adds one to the user team's saved statistics.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Helpers;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class PlayerStatusLiveView : MatchViewComponent
    {

        [SerializeField]
        MatchSpeedComponent matchSpeed;

        [SerializeField]
        PlayerStatusView playerStatusItemPrefab;

        [SerializeField]
        RectTransform contentContainer;

        TeamStats teamStats;
        List<PlayerStatusView> playerStatusViews;

        public override void Init()
        {

            SetMatches(MainMatch);

            // The speed component is optional; without it, pausing never deactivates rows.
            if (matchSpeed != null)
            {
                matchSpeed.OnPauseStateChanged += HandleMatchSpeedChange;
            }

            playerStatusViews = new List<PlayerStatusView>();
            var userTeam = MainMatch.HomeTeam.Team.IsUserTeam ? MainMatch.HomeTeam : MainMatch.AwayTeam;
            // Covers the whole squad, bench included, so substitutes get a row too.
            foreach (var v in userTeam.AllPlayers.Values)
            {
                var itemView = Instantiate(playerStatusItemPrefab);
                itemView.Setup(v);
                itemView.OnBanterGiven += OnBanterGiven;
                // Passing false keeps the prefab's local layout instead of its world position
                // under the container.
                itemView.transform.SetParent(contentContainer, false);
                playerStatusViews.Add(itemView);
            }

            // Looked up once here; banter counts from the rows go into this saved record.
            teamStats = GenericSingleton<SaveGameData>.Instance.TeamStats.AllModels.FirstOrDefault(x => x.Team.IsUserTeam);

        }

        private void OnBanterGiven(int banterType, MatchPlayer matchPlayer)
        {
            teamStats.Banter++;
        }

        private void HandleMatchSpeedChange(bool paused)
        {
            // Only pausing acts here. Unpausing does nothing, and the buttons come back on the
            // next Refresh.
            if (paused) foreach (var v in playerStatusViews) v.Deactivate();
        }

        public override void HandleMatchTick(int matchTime)
        {
            foreach (var v in playerStatusViews)
            {
                v.Refresh();
            }
        }

    }

}
