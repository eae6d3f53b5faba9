/*
 * Fills the end-of-match screen from a finished MatchModel: team names, scores and colours, a
 * result line from the user team's side, a coin reward raised by the sponsorship upgrade, and the
 * player with the highest form level. The continue button closes the view, which raises the base
 * OnClose for whoever waits on it.
 */
using System;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class EndOfMatchController : BaseViewController<EndOfMatchView>
    {
        public EndOfMatchController(MatchModel match)
        {
            var homeTeam = match.HomeTeam;
            var awayTeam = match.AwayTeam;
            // The sort is ascending by FormLevel, so the last element is the highest; among equal
            // levels, the one listed last wins.
            var topPlayer = match.GetAllPlayers().OrderBy(x => x.FormLevel).LastOrDefault();

            View.homeName.text = homeTeam.Team.Name;
            View.homeScore.text = match.Score[homeTeam].ToString();
            View.awayName.text = awayTeam.Team.Name;
            View.awayScore.text = match.Score[awayTeam].ToString();
            View.result.text = GetResultText(match);

            // The upgrade benefit is treated as a percentage. For example, a benefit of 20 with a
            // CoinReward of 50 gives 50 + 50 × 0.2 = 60 coins.
            var sponsorship = (UpgradeHelper.GetCurrentLevelBenefit(UpgradeConfig.Get("sponsorship")) / 100f);
            var baseAmount = match.Config.CoinReward;
            // Math.Round rounds halves to even, so 27.5 becomes 28 and 26.5 becomes 26.
            var reward = (int) Math.Round(baseAmount + (baseAmount*sponsorship));
            View.coinReward.text = "+" + reward;

            // The reward text is still set, but its container is hidden when the configured reward
            // is zero or negative.
            if (match.Config.CoinReward <= 0)
                View.coinContainer.SetActive(false);

            View.topPlayer.Setup(topPlayer, match);
            View.playerName.text = topPlayer.Player.FirstName;
            View.matchStats.SetMatches(match);
            View.matchStats.Init();
            View.awayBG.color = match.AwayTeam.TeamColor;
            View.homeBG.color = match.HomeTeam.TeamColor;
            View.topPlayerBG.color = topPlayer.Team.TeamColor;

            View.continueBtn.onClick.AddListener(OnContinuePressed);
        }

        protected override string ViewResourcePath
        {
            get {return "EndOfMatchView"; }
        }

        private void OnContinuePressed()
        {
            Close(); 
        }

        /// <summary>
        /// The user's score comes from whichever side IsUserTeam marks; if the home team is not the
        /// user's, the away team is taken as the user's. For example, with the user away losing 1
        /// to 2, the text is "Game Lost!!".
        /// </summary>
        private string GetResultText(MatchModel match)
        {
            int userTeamScore = match.HomeTeam.Team.IsUserTeam ? match.Score[match.HomeTeam] : match.Score[match.AwayTeam];
            int otherTeamScore = match.HomeTeam.Team.IsUserTeam ? match.Score[match.AwayTeam] : match.Score[match.HomeTeam];
            var win = userTeamScore > otherTeamScore;
            var draw = userTeamScore == otherTeamScore;
            return  win ? "Game Won!" : draw ? "Game Drawn..." :  "Game Lost!!";
        }
    }
}
