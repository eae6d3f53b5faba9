/*
 * Turns the results of onboarding into a saved new game. The constructor creates an
 * OnboardingFlow. When that flow reports completion, it shows a loading popup with the confirm
 * button hidden and runs WaitForLoad on that popup's view. After one second the save is built from
 * the onboarding's team, player and league name, the popup closes and OnNewGameComplete fires. The
 * save gets a league with the user team in its bottom division, a new season and a welcome
 * notification before it is written.
 */
using Assets.Scripts.Config;
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Events;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Competition;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Observers;
using Assets.Scripts.Notifications;
using Assets.Scripts.Views;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

namespace Assets.Scripts.Flows
{
	public class NewGameFlow
	{
		public event Action OnNewGameComplete;
		private OnboardingFlow onboardingFlow;
		private PopupViewController loading;

		public NewGameFlow()
		{
			this.onboardingFlow = new OnboardingFlow();
			this.onboardingFlow.OnBoardingComplete += () => 
			{
				this.loading = new PopupViewController("Loading", "Please wait...", string.Empty, () => { });
				this.loading.View.confirm.gameObject.SetActive(false);
				this.loading.View.RunCoroutine(this.WaitForLoad());
			};

		}

		private IEnumerator WaitForLoad()
		{
			// The one-second pause puts the loading popup on screen before the save work runs.
			// OnNewGameComplete fires only after the popup is closed.
			yield return new WaitForSeconds(1);
			this.HandleOnBoardingFlowComplete();
			this.loading.Close();
			if (this.OnNewGameComplete != null) {
				OnNewGameComplete();
			}
		}

		private void HandleOnBoardingFlowComplete()
		{
			var userTeam = this.onboardingFlow.UserTeam;
			var userPlayer = this.onboardingFlow.UserPlayer;
			var saveGame = GenericSingleton<SaveGameData>.Instance;
			var league = new League(this.onboardingFlow.ChosenLeague);

			saveGame.NewGame(userTeam, userPlayer, league);
		
			league.GenerateEmptyDivisions(GameConstants.DIVISION_COUNT);
			// The user team goes into the division at index DIVISION_COUNT - 1, which is the last
			// one generated just above. For example, a count of 4 puts it at index 3.
			league.Divisions[GameConstants.DIVISION_COUNT - 1].AddTeam(userTeam);

			NewSeasonCreator.CreateNewSeason(league, userTeam);

			// Random throws if no game text has type welcome_message. The placeholders TEAM_NAME,
			// PLAYER_NAME and LEAGUE_NAME in the chosen body are then replaced one after another.
			var welcome = GenericSingleton<ContentGenerator>.Instance.GetGameText().Where(x => x.Type == "welcome_message").Random();
			var body = welcome.Body.Replace("TEAM_NAME", userTeam.Name);
			body = body.Replace("PLAYER_NAME", userPlayer.FirstName);
			body = body.Replace("LEAGUE_NAME", league.Name);

			saveGame.Notifications.Add(new Notification()
			{
				Type = NotificationType.Brand,
				CreatedDate = DateTime.Now,
				Body = body,
				Title = welcome.Title
			});

			// Save comes after the notification is added, so the welcome message is part of what
			// gets written.
			saveGame.Save();
		}
	}
}
