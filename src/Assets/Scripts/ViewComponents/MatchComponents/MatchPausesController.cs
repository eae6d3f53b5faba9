/*
 * Stops the match and asks the user to react when one of their own players is lost to injury, a
 * red card, a second yellow or leaving early. It pauses through MatchSpeedComponent.SetPaused and
 * shows a popup built from a text template for that event type. The popup's button opens team
 * management, and the match is unpaused only when that screen completes.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Models;
using Assets.Scripts.Views;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
	public class MatchPausesController : MatchViewComponent
	{
        private PopupViewController popup;
        /// <summary>
        /// Templates are keyed by event type; only the injury text has a {1}, so the injury name
        /// passed to every Format call is ignored by the others.
        /// </summary>
        readonly Dictionary<string, string> texts = new Dictionary<string, string>()
        {
          { "injury", "{0} has had to go off injured with a {1}" }, 
          { "red_card",  "{0} has been sent off" },
          { "player_left_match", "{0} has had to leave the match early!"},
          { "second_yellow_card", "{0} has been sent off" }
        };

        [SerializeField]
        private MatchSpeedComponent speedComponent;

		public override void HandleMatchEvent (MatchEvent evt)
		{
			// Events with no primary player, or whose player belongs to the opposing team, are
			// ignored, so only the user's own losses stop play.
			if (evt.PrimaryPlayer != null && evt.PrimaryPlayer.Team.Team.IsUserTeam)
			{
				switch (evt.EventType)
				{
                    case "injury":
					case "red_card":
					case "second_yellow_card":
					case "player_left_match":
                        speedComponent.SetPaused (true);
                        Debug.LogWarning("Please use real copy from database");

                        string text = texts[evt.EventType];
                        string injury = string.Empty;
                        // The injury name is the player's last listed injury, and it stays empty
                        // when the player is not injured.
                        if (evt.PrimaryPlayer.Player.IsInjured){
                            injury = evt.PrimaryPlayer.Player.Injuries.LastOrDefault().Name;
                        }
                        text = string.Format(text, evt.PrimaryPlayer.Player.FirstName, injury);

                        popup = new PopupViewController ("Player Update", text, "Manage Team", 
							() => { 
								var teamManagement = new TeamManagementViewController(evt.PrimaryPlayer.Team, true); 
                                teamManagement.OnComplete += (team) =>
                                {
                                    teamManagement.Close();
                                    speedComponent.SetPaused(false);
                                };
                                ClosePopup();
							});
						break;
				}
			}
		}

        private void ClosePopup()
        {
            popup.Close();
        }
	}
}
