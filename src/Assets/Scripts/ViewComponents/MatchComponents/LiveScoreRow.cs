/*
 * Shows one match in the live scores list: team names, team-colour backgrounds and a score line.
 * The score starts at "0 v 0" and is redrawn from the match's score whenever the match raises
 * OnGoalScored.
 */
using Assets.Scripts.Models.Match;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class LiveScoreRow : MonoBehaviour
    {
        [SerializeField]
        private Text homeName;
        [SerializeField]
        private Text awayName;
        [SerializeField]
        private Text score;
        [SerializeField]
        private Image homeBG;
        [SerializeField]
        private Image awayBG;

        public void SetUp(IMatch match)
        {
            MatchTeam homeTeam = match.HomeTeam;
            MatchTeam awayTeam = match.AwayTeam;

            homeName.text = homeTeam.Team.Name;
            awayName.text = awayTeam.Team.Name;
            this.homeBG.color = match.HomeTeam.TeamColor;
            this.awayBG.color = match.AwayTeam.TeamColor;
            this.UpdateScore(0, 0);
            match.OnGoalScored += HandleGoalScored;
        }

        private void UpdateScore(int home, int away)
        {
            this.score.text = home + " v " + away;
        }

        /// <summary>
        /// Reads both totals from match.Score instead of counting goals, so the text always agrees
        /// with the match's own score.
        /// </summary>
        private void HandleGoalScored(IMatch match, MatchTeam team)
        {
            UpdateScore(match.Score[match.HomeTeam], match.Score[match.AwayTeam]);
        }
    }
}
