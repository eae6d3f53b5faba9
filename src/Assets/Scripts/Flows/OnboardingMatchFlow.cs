/*
 * Runs the tutorial friendly as a fixed sequence: pick players, arrange the team, view the
 * pre-match screen, then simulate the match. Each view's completion handler closes or replaces the
 * previous view and opens the next one. Team management and the match each show an optional paged
 * help popup built from game text of one type, and both share helpTextIndex as their page cursor.
 * The first simulated match is passed out through OnMatchComplete.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Events;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Observers;
using Assets.Scripts.Views;
using System.Linq;

namespace Assets.Scripts.Flows
{
	public class OnBoardingMatchFlow
	{
		public event Action<MatchModel> OnMatchComplete;
		private Team homeTeam;
		private Team awayTeam;
		private TeamManagementViewController teamManagement;
		private MatchConfig userMatchConfig;
		private PlayerPoolViewController poolView;
		private Player userPlayer;
		private PreMatchViewController preMatch;
		private PopupViewController helpPopup;
		private List<GameText> helpTextList;
		private List<GameText> matchHelpTextList;
		/// <summary>
		/// Index of the next help page to show. It is shared by both help popups and reset to 0
		/// before the match help.
		/// </summary>
		private int helpTextIndex=0;

		public OnBoardingMatchFlow(Team team, Player userPlayer, Team opponentTeam)
		{
			
			this.homeTeam = team;
			this.userPlayer = userPlayer;
			helpTextList=GenericSingleton<ContentGenerator>.Instance.GetGameText().Where(x=>x.Type=="team_management_help").ToList();
			matchHelpTextList =GenericSingleton<ContentGenerator>.Instance.GetGameText().Where(x=>x.Type=="match_help").ToList();
			this.awayTeam = opponentTeam;
			// The 8 matches the eight best players picked for the opponent in
			// HandleTeamManagementComplete.
			this.poolView = new PlayerPoolViewController(team, 8, 5);
			this.poolView.OnConfirmed += this.HandlePlayerSelectionComplete;
			this.poolView.EnableAutoSelect();
			// The pool's close button is hidden, so the flow can only continue by confirming a
			// selection.
			this.poolView.View.close.gameObject.SetActive(false);
		}

		private void HandlePlayerSelectionComplete(List<Player> players)
		{
				this.OpenTeamManagement(players);
		}

		private void OpenTeamManagement(List<Player> players)
		{
			this.poolView.Close();
			// The home side is built from the players confirmed in the pool and uses the home
			// team's primary colour.
			this.teamManagement = new TeamManagementViewController(new MatchTeam(this.homeTeam, players, this.homeTeam.PrimaryColor), false);
			this.teamManagement.OnComplete += this.HandleTeamManagementComplete;
			this.teamManagement.View.autoButton.gameObject.SetActive(true);
			if(helpTextList.Count>0)
			{
				// The popup opens with a fixed intro under the first entry's title. Each Next
				// shows the body at helpTextIndex and advances the index. With three entries, Next
				// shows bodies 0, 1 and 2, and the fourth press closes the popup.
				this.helpPopup=new PopupViewController(helpTextList[0].Title,"Not played before?\n\nPress next for more information or close to continue team management","Next",()=>
					                {
					if(helpTextIndex<helpTextList.Count)
					{
						helpPopup.View.body.text=helpTextList[helpTextIndex].Body;
						helpTextIndex++;
					}
					else
					{
						helpPopup.Close();
					}
				});
			helpPopup.ActivateCancel("Close",helpPopup.Close);
			}
		}

		private void HandleTeamManagementComplete(MatchTeam team)
		{
			// The opponent fields its 8 best players in its secondary colour and is followed by an
			// OpponentObserver with a BasicManager.
			var away = new MatchTeam(this.awayTeam, MatchTeamUtils.GetBestPlayers(this.awayTeam.Players.ToArray(), 8), this.awayTeam.SecondaryColor);
			var opponentObserver = new OpponentObserver(away, new BasicManager());

			// The default observers are cleared and replaced with this fixed list, so only these
			// seven run during the friendly. CoinReward is also set to 100.
			this.userMatchConfig = MatchConfig.GetDefaultMatch(team, away, MatchType.Friendly);
			this.userMatchConfig.CoinReward = 100;
			this.userMatchConfig.Observers.Clear();
			this.userMatchConfig.Observers.Add(new MatchTimeObserver());
			this.userMatchConfig.Observers.Add(new MatchStatsObserver());
			this.userMatchConfig.Observers.Add(new PlayerAttendenceObserver());
			this.userMatchConfig.Observers.Add(new BanterObserver());
			this.userMatchConfig.Observers.Add(new PlayerPerformanceObserver());
			this.userMatchConfig.Observers.Add(new TraitsObserver());
			this.userMatchConfig.Observers.Add(opponentObserver);

			this.preMatch = new PreMatchViewController(this.userMatchConfig);
			this.preMatch.onContinue += this.PreMatchViewComplete;
		}

		private void PreMatchViewComplete()
		{
			this.preMatch.Close();
			var matchSimulation = new MatchSimulatorController(this.userMatchConfig);
			matchSimulation.OnMatchesEnded += HandleMatchesEnded;
			// Team management help leaves the index at its list count, so it is reset here and the
			// match help starts from page 0.
			helpTextIndex=0;
			if(matchHelpTextList.Count>0)
			{
				this.helpPopup=new PopupViewController(matchHelpTextList[0].Title,"First match?\n\nIf so hit next for more information","Next",()=>
					{
						if(helpTextIndex<matchHelpTextList.Count)
						{
							helpPopup.View.body.text=matchHelpTextList[helpTextIndex].Body;
							helpTextIndex++;
						}
						else
						{
							helpPopup.Close();
						}
					});
					helpPopup.ActivateCancel("Close",helpPopup.Close);
			}

		}

		/// <summary>
		/// Only the first returned match is reported. For an empty array, FirstOrDefault passes
		/// null.
		/// </summary>
		private void HandleMatchesEnded(MatchModel[] matches)
		{
			// OnUserMatchPlayed is dispatched with null before OnMatchComplete listeners run.
			GameEvents.OnUserMatchPlayed.Dispatch(null);

			if (this.OnMatchComplete != null) {
				OnMatchComplete(matches.FirstOrDefault());
			}
		}
	}
}
