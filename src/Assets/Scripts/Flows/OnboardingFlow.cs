/*
 * Drives the onboarding steps and exposes the user's team, player and league name once they are
 * set. Construction opens the avatar designer. Saving a face opens the player details form,
 * submitting the form creates the user player and opens the team designer, and completing the team
 * builds it and shows a friendly-match popup. Closing the team designer starts an
 * OnBoardingMatchFlow against a generated opponent, and its result is added to the team stats
 * before OnBoardingComplete fires. Skipping instead builds a random player and team after a
 * confirm popup, and fires OnBoardingComplete when that popup closes.
 */
using System;
using UnityEngine;
using Assets.Scripts.Models;
using Assets.Scripts.Views;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Config;
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Helpers;
using System.Collections.Generic;
using Assets.Scripts.Database;
using System.Linq;
using Assets.Scripts.Database.SaveGame;
using UnityEngine.Analytics;

namespace Assets.Scripts.Flows
{
	public class OnboardingFlow
	{
		public event Action OnBoardingComplete;
		/// <summary>
		/// Quality level used for the template player, the user player and the user team on both
		/// the normal and the skip path.
		/// </summary>
		public const int INITAL_QUALITY = 20;
		const string LEAGUE_NAME = "Ballzone";

		private PlayerCreationArgs playerCreationArgs;
		private FaceData faceData;
		private CreatePlayerDetailsController detailsController;
		private AvatarDesignerController avatarDesigner;
		private DesignTeamViewController designTeam;
		private PopupViewController popup;
		public string ChosenLeague { get; private set; }
		public Team UserTeam { get; private set; }
		public Player UserPlayer { get; private set; }

		public OnboardingFlow()
		{
			this.avatarDesigner = new AvatarDesignerController(true);
			this.avatarDesigner.OnSaveFace += HandleUserAvatarComplete;
			this.avatarDesigner.OnSkipPressed += HandleSkipPressed;
		}

		/// <summary>
		/// On skip, the face from the designer is kept and every other detail comes from a random
		/// player made from an INITAL_QUALITY template.
		/// </summary>
		private void HandleSkipPressed(FaceData faceData)
		{
			this.popup = new PopupViewController(
				"Skip Tutorial", 
				"Are you sure you wish to skip the tutorial?\n\nYour player and team will be auto completed for you.\n(You will not be able to edit your team colors or name once created)", 
				"Confirm",
				() => 
				{
					var playerTemplate = PlayerTemplateCreator.CreateTemplate(INITAL_QUALITY, PlayerTemplateType.Normal);
					var templatePlayer = GenericSingleton<PlayerCreator>.Instance.CreateRandomPlayer(playerTemplate);

					this.playerCreationArgs = new PlayerCreationArgs()
					{
						Age = templatePlayer.Age,
						FirstName = templatePlayer.FirstName,
						LastName = templatePlayer.LastName,
						Nickname = templatePlayer.Nickname,
						FaceData = faceData,
						Occupation = templatePlayer.Occupation
					};

					this.UserPlayer = GenericSingleton<PlayerCreator>.Instance.CreateUserPlayer(this.playerCreationArgs, INITAL_QUALITY);

					// GetRandomArgs supplies the team details that the team designer would
					// otherwise provide.
					this.UserTeam = TeamGenerator.GenerateUserTeam(INITAL_QUALITY, TeamGenerator.GetRandomArgs(), true);
					
					this.ChosenLeague = LEAGUE_NAME;
					this.UserTeam.IsUserTeam = true;
					this.UserTeam.AddPlayer(this.UserPlayer);


					// The skip path sends its own event name with skippped set to true.
					// HandleMatchComplete sends the other event with it set to false.
					var eventName = "skipped-onboarding";
					var eventDetails = new Dictionary<string, object>
					{
						{ "team-quality", this.UserTeam.GetOverall() },
						{ "team-name", this.UserTeam.Name },
						{ "player-name", this.UserPlayer.FirstName + "-" + this.UserPlayer.LastName },
						{ "player-age", this.UserPlayer.Age },
						{ "league-name", this.ChosenLeague },
						{ "skippped", true }
					};

					Analytics.CustomEvent(eventName, eventDetails);


					avatarDesigner.Close();

					// The handler is attached before Close is called, so OnBoardingComplete fires
					// as the confirm popup closes.
					popup.OnClose += () => 
					{
						if (OnBoardingComplete != null) {
							OnBoardingComplete();
						}
					};

					popup.Close();
				}
			);

			// This uses the same sort order as the friendly popup. The details form and the team
			// designer use 1 and 2.
			this.popup.View.UpdateSortOrder(3);
			// Cancel only closes the popup and leaves the avatar designer open.
			this.popup.ActivateCancel("Cancel", this.popup.Close);
		}

		private void HandleUserAvatarComplete(FaceData faceData)
		{
			// The face is kept until the details form is submitted, because
			// HandleUserDetailsComplete copies it into the submitted args.
			this.faceData = faceData;


			// On the normal path playerCreationArgs has not been assigned at this point, so the
			// form receives null.
			this.detailsController = new CreatePlayerDetailsController(this.playerCreationArgs);
			this.detailsController.View.UpdateSortOrder(1);

			this.detailsController.OnSubmit += this.HandleUserDetailsComplete;
		}

		private void HandleUserDetailsComplete(PlayerCreationArgs args)
		{
			this.playerCreationArgs = args;
			// The face from the avatar step replaces whatever FaceData the form returned.
			this.playerCreationArgs.FaceData = this.faceData;

			this.UserPlayer = GenericSingleton<PlayerCreator>.Instance.CreateUserPlayer(this.playerCreationArgs, INITAL_QUALITY);
			this.designTeam = new DesignTeamViewController(this.UserPlayer.FaceData);
			this.designTeam.View.UpdateSortOrder(2);

			this.designTeam.OnComplete += this.HandleTeamDetailsComplete;
		}

		private void HandleTeamDetailsComplete(TeamCreationArgs args)
		{
			this.UserTeam = TeamGenerator.GenerateUserTeam(INITAL_QUALITY, args, true);
	
			this.ChosenLeague = LEAGUE_NAME;
			this.UserTeam.IsUserTeam = true;
			this.UserTeam.AddPlayer(this.UserPlayer);

			// The friendly starts only when the team designer closes, which happens in the popup
			// close handler below. TeamGenerator.Generate(1, false) supplies the opponent.
			this.designTeam.OnClose += () => 
			{
				var flow = new OnBoardingMatchFlow(this.UserTeam, this.UserPlayer, TeamGenerator.Generate(1, false));
				flow.OnMatchComplete += this.HandleMatchComplete;
			};

			this.popup = new PopupViewController("Friendly", "For your first game the club have set up a pre-season friendly.\n\nPick your best 8 players and get out there!", "Ok");
			this.popup.View.UpdateSortOrder(3);

			// Closing the friendly popup closes all three onboarding screens, and closing the team
			// designer triggers the match handler above.
			this.popup.OnClose += () => 
			{
				this.designTeam.Close();
				this.avatarDesigner.Close();
				this.detailsController.Close();
			};
		}

		/// <summary>
		/// The stats below treat the home score as the user's score and the away score as the
		/// opponent's.
		/// </summary>
		private void HandleMatchComplete(MatchModel match)
		{
			var homeScore = match.Score[match.HomeTeam];
			var awayScore = match.Score[match.AwayTeam];

			var eventName = "onboarding-complete";
			var eventDetails = new Dictionary<string, object>
			{
				{ "team-quality", this.UserTeam.GetOverall() },
				{ "team-name", this.UserTeam.Name },
				{ "player-name", this.UserPlayer.FirstName + "-" + this.UserPlayer.LastName },
				{ "player-age", this.UserPlayer.Age },
				{ "league-name", this.ChosenLeague },
				{ "score", homeScore + "/" + awayScore },
				{ "skippped", false }
			};

			Analytics.CustomEvent(eventName, eventDetails);

			// The stats row is found by comparing each row's Team with UserTeam using ==.
			var stats = GenericSingleton<SaveGameData>.Instance.TeamStats.AllModels.FirstOrDefault(x => x.Team == this.UserTeam);

			stats.Played++;
			stats.Conceded += awayScore;
			stats.Scored += homeScore;

			// For example, a 3-1 result adds 1 to Played, 1 to Conceded, 3 to Scored and 1 to Won,
			// and pushes W onto Form.
			if (homeScore > awayScore)
			{
				stats.Won++;
				stats.Form.Push("W");
			}
			else if (homeScore < awayScore)
			{
				stats.Lost++;
				stats.Form.Push("L");
			}
			else
			{
				stats.Drawn++;
				stats.Form.Push("D");
			}

			if (OnBoardingComplete != null) {
				OnBoardingComplete();
			}
		}
	}
}
