/*
 * Shows both teams of a MatchConfig with their names, colours and preview before a match.
 */
using Assets.Scripts.Config;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Views
{
    public class PreMatchViewController : BaseViewController<PreMatchView>
    {
        public PreMatchViewController(MatchConfig config)
        {
            // The subscriber check runs at click time, so onContinue may be attached after
            // construction. Once something is subscribed, closing the view is left to it.
            View.nextButton.onClick.AddListener(() =>
            {
                if (onContinue != null)
                    onContinue();
                else
                    this.Close();
            });

            View.preview.SetUp(config);
            View.homeTeamName.text = config.HomeTeam.Team.Name;
            View.awayTeamName.text = config.AwayTeam.Team.Name;
            View.homeBg.color = config.HomeTeam.TeamColor;
            View.awayBG.color = config.AwayTeam.TeamColor;
        }

        public event Action onContinue;

        protected override string ViewResourcePath
        {
            get { return "PreMatchView"; }
        }
    }
}
