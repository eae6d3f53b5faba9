/*
 * Runs the user's match day as a chain of callbacks, each step started by the previous screen
 * finishing. Run builds both match teams and asks for a bail suggestion; a bail may show a phone
 * text about a player arriving late or leaving early. Team management, the pre-match view and the
 * match simulator follow, and the simulator plays the user's match with the day's other fixtures.
 * The finished matches are passed out through OnMatchesComplete. The public properties must be set
 * before Run.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Observers;
using Assets.Scripts.Models.Notifications;
using Assets.Scripts.Models.Suggesters;
using Assets.Scripts.Notifications;
using Assets.Scripts.Views;
using Assets.Scripts.Views.Mobile;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Flows
{
    class MatchDayFlow
    {
        TeamManagementViewController teamManagement;
        MatchSimulatorController matchSim;
        PreMatchViewController preMatch;

        /// <summary>
        /// homeMatchTeam and awayMatchTeam point at the same objects as userMatchTeam and
        /// oppositionMatchTeam, paired by UserIsHomeTeam.
        /// </summary>
        MatchTeam homeMatchTeam, awayMatchTeam, oppositionMatchTeam, userMatchTeam;
        MatchConfig mainMatchConfig;

        public List<Player> ChosenPlayers { get; set; }
        public Team HomeTeam { get; set; }
        public Team AwayTeam { get; set; }
        public bool UserIsHomeTeam { get; set; }
        public List<Fixture> OtherFixtures { get; set; }
        public MatchType CompetitionType { get; set; }

        public event Action<IMatch[]> OnMatchesComplete;

        public MatchDayFlow()
        {
        }

        public void Run()
        {
            var userTeam = UserIsHomeTeam ? HomeTeam : AwayTeam;
            var opponentTeam = UserIsHomeTeam ? AwayTeam : HomeTeam;

            // The user wears the primary colour at home and the secondary away; the opponent
            // starts with the other of its own two.
            userMatchTeam = new MatchTeam(userTeam, ChosenPlayers, UserIsHomeTeam ? userTeam.PrimaryColor : userTeam.SecondaryColor);

            var opponentTeamColour = UserIsHomeTeam ? opponentTeam.SecondaryColor : opponentTeam.PrimaryColor;
            // A clash swaps the opponent to its other colour: if the user is home in red and the
            // opponent's secondary is also red, the opponent takes its primary.
            if (opponentTeamColour == userMatchTeam.TeamColor)
            {
                opponentTeamColour = UserIsHomeTeam ? opponentTeam.PrimaryColor : opponentTeam.SecondaryColor;
            }
            // The opponent fields the best 8 of its roster; the user's side is the caller's
            // ChosenPlayers.
            oppositionMatchTeam = new MatchTeam(opponentTeam, opponentTeam.Players.ToArray().GetBestPlayers(8), opponentTeamColour);

            homeMatchTeam = UserIsHomeTeam ? userMatchTeam : oppositionMatchTeam;
            awayMatchTeam = UserIsHomeTeam ? oppositionMatchTeam : userMatchTeam;
            // The suggestor is not stored; its callback, with a Bail or null, continues the flow.
            new BailSuggestor(HandleBailSuggestionComplete);
        }

        private void HandleBailSuggestionComplete(Bail bail)
        {
            if (bail != null)
            {
                // The affected player is picked at random from the user's match squad.
                MatchPlayer player = CollectionRandomizer.Random(userMatchTeam.AllPlayers).Value;
                // A late bail moves the player's arrival time; otherwise the bail time becomes the
                // time the player leaves.
                if (bail.IsLate)
                {
                    player.UpdateArrivalTime(bail.Time);
                }
                else
                {
                    player.LeaveTime = bail.Time;
                }

                var text = bail.Reason.Body.Replace("PLAYER_NAME", player.Player.FirstName);

                GenericSingleton<SaveGameData>.Instance.Notifications
                    .Add(new Notifications.Notification()
                    {
                        Body = text,
                        Title = bail.Reason.Title,
                        CreatedDate = System.DateTime.Now,
                        HasBeenRead = true,
                        PrimaryPlayer = player.Player,
                        Type = NotificationType.Player
                    });

                Analytics.CustomEvent("bail", new Dictionary<string, object>()
                {
                    {"player-name", player.Player.FirstName + "-" + player.Player.LastName},
                    {"bail-time", bail.Time},
                    {"is-late", bail.IsLate},
                });

                MobilePhoneController mobile = new MobilePhoneController(text);
                // Team management opens only after the user sends the reply from the phone view,
                // which is closed first.
                mobile.OnSendText += () =>
                {
                    mobile.Close();
                    OpenTeamManagementView();
                };
            }
            else
            {
                OpenTeamManagementView();
            }
        }

        void OpenTeamManagementView()
        {
            teamManagement = new TeamManagementViewController(userMatchTeam, false);
            teamManagement.OnComplete += HandleTeamManagementComplete;
            teamManagement.View.autoButton.gameObject.SetActive(true);
        }

        /*TEAM MANAGEMENT HANDLING*/
        void HandleTeamManagementComplete(MatchTeam team)
        {

            // Only the opponent gets an automatic manager observer; the user's side is managed by
            // the user and tracked by the attendance observer.
            var opponentObserver = new OpponentObserver(oppositionMatchTeam, new BasicManager());
            // The config uses the home and away teams built in Run; the team passed in here is
            // only used for the analytics formation.
            mainMatchConfig = MatchConfig.GetDefaultMatch(homeMatchTeam, awayMatchTeam, CompetitionType);
            mainMatchConfig.Observers.Add(new PlayerAttendenceObserver());
            mainMatchConfig.Observers.Add(new BanterObserver());
            mainMatchConfig.Observers.Add(opponentObserver);

            Analytics.CustomEvent("user-chose-team", new Dictionary<string, object>()
            {
                    { "formation", Formations.GetCurrentFormation(team).ToString() },
                    { "opponent-formation", Formations.GetCurrentFormation(oppositionMatchTeam) }
                });

            preMatch = new PreMatchViewController(mainMatchConfig);
            preMatch.onContinue += PreMatchViewComplete;
        }

        /*PREMATCH HANDLING*/
        void PreMatchViewComplete()
        {
            
            // The simulator runs the user's match together with one config per other fixture.
            matchSim = new MatchSimulatorController(mainMatchConfig, CreateOtherMatchConfigs());
            matchSim.OnMatchesEnded += HandleMatchesEnded;

            preMatch.Close();
        }

        MatchConfig[] CreateOtherMatchConfigs()
        {
            return OtherFixtures.Select(f =>
            {
                // Simulated fixtures always use the home primary and away secondary colours, with
                // no clash check.
                var homeTeam = new MatchTeam(f.HomeTeam, f.HomeTeam.Players.ToArray().GetBestPlayers(8), f.HomeTeam.PrimaryColor);
                var awayTeam = new MatchTeam(f.AwayTeam, f.AwayTeam.Players.ToArray().GetBestPlayers(8), f.AwayTeam.SecondaryColor);

                // Each side of a simulated match gets its own automatic manager observer, since
                // neither is the user's.
                var opponentObserverHomeTeam = new OpponentObserver(homeTeam, new BasicManager());
                var opponentObserverAwayTeam = new OpponentObserver(awayTeam, new BasicManager());

                var match = MatchConfig.GetDefaultMatch(homeTeam, awayTeam, f.CompetitionType);

                match.Observers.Add(new BanterObserver());
                match.Observers.Add(opponentObserverHomeTeam);
                match.Observers.Add(opponentObserverAwayTeam);

                return match;
            }).ToArray();
        }

        /*MATCH HANDLING*/
        void HandleMatchesEnded(MatchModel[] matches)
        {
            if (OnMatchesComplete != null)
            {
                OnMatchesComplete(matches);
            }
        }
    }
}
