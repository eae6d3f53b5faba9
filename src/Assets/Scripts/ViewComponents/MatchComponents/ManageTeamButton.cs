/*
 * Opens team management for the user's side during a match, and the button is clickable only while
 * the match is paused. A click pauses the match, opens a TeamManagementViewController for the
 * user's team and resumes play when that view closes.
 */
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    [RequireComponent(typeof(Button))]
    public class ManageTeamButton : MatchViewComponent
    {
        [SerializeField]
        private MatchSpeedComponent matchSpeedComponent;

        private MatchTeam userTeam;

        private void Start()
        {
            // The user's side is the home team if it is flagged as the user team; otherwise it is
            // the away team.
            this.userTeam = this.MainMatch.HomeTeam.Team.IsUserTeam ? this.MainMatch.HomeTeam : this.MainMatch.AwayTeam;

			Button button = GetComponent<Button>();
			button.onClick.AddListener(HandleButtonClicked);
			button.interactable = false;
			this.matchSpeedComponent.OnPauseStateChanged += (bool paused) =>
			{
				button.interactable = paused;
			};
		}

        private void HandleButtonClicked()
        {
            this.matchSpeedComponent.SetPaused(true);
            var teamManage = new TeamManagementViewController(userTeam, true);
            teamManage.OnClose += () =>
            {
                this.matchSpeedComponent.SetPaused(false);
            };
        }
    }
}
