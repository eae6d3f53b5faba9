/*
 * Fills a row of child player widgets with one team's on-field players, followed by its ineligible
 * players. useUserTeam chooses whether that is the user's team or the opponent. Init finds the
 * widgets and picks the team. It then fills them and subscribes to the team's update event so that
 * line-up changes refill the row. Match ticks only refresh the stats shown in each widget.
 */
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class PlayerBar : MatchViewComponent
    {

        /// <summary>
        /// True shows the user's side, false the opponent; read only during Init.
        /// </summary>
        public bool useUserTeam = true;

        LiveMatchPlayerInfo[] playerInfos;
        MatchTeam model;

        public override void Init()
        {
            base.Init();

            // Widget order in the hierarchy decides which slot each player fills.
            playerInfos = GetComponentsInChildren<LiveMatchPlayerInfo>();

            var userTeam = MainMatch.HomeTeam.Team.IsUserTeam ? MainMatch.HomeTeam : MainMatch.AwayTeam;
            var opponentTeam = MainMatch.HomeTeam.Team.IsUserTeam ? MainMatch.AwayTeam : MainMatch.HomeTeam;
            model = useUserTeam ? userTeam : opponentTeam;

            Refresh(useUserTeam ? userTeam : opponentTeam);
            model.OnTeamUpdated += Refresh;

        }

        public override void HandleMatchTick(int matchTime)
        {
            foreach (var v in playerInfos)
            {
                v.RefreshStats();
            }
        }

        public void Refresh(MatchTeam team)
        {

            // Skips work while hidden or before Init has set model; OnEnable calls this again, so
            // a change missed while disabled is applied when the bar is shown.
            if (!isActiveAndEnabled || team == null) return;

            // On-field players first, sorted by position, then ineligible players are appended
            // only while free widget slots remain.
            var list = team.PlayersOnField.OrderBy(p => p.Position).ToList();
            var ineligiblePlayers = team.AllPlayers.Values.Where(p => !p.Player.IsEligible()).ToArray();
            foreach (var p in ineligiblePlayers)
            {
                if (list.Count() < playerInfos.Length)
                {
                    list.Add(p);
                }
            }

            // Widgets beyond the list's length are not touched and keep whatever they last showed.
            for (var i = 0; i < playerInfos.Length; i++)
            {
                if(list.Count() > i)
                {
                    playerInfos[i].Setup(list[i], MainMatch);
                }
            }

            foreach (var v in playerInfos)
            {
                v.RefreshStats();
            }
        }

        void OnEnable()
        {
            Refresh(model);
        }

    }

}
