/*
 * Drives the game day by day from the shared SaveGameData singleton. The constructor refreshes
 * every division, registers the "pick-team" and "end-season" event handlers, and wires the
 * calendar and its view controller to this class. On a match day the user's fixture is played
 * through MatchDayFlow, or the day completes at once if the user has no fixture. Completion writes
 * results into fixtures, team stats and competitions, rewards the user, reduces suspensions and
 * advances the calendar. The separate day-complete handler recharges energy, ticks injuries,
 * expires recruitment adverts and notifies training slots, then saves.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Events;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Calendar;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Models.Competition;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Observers;
using Assets.Scripts.Models.Notifications;
using Assets.Scripts.Models.Suggesters;
using Assets.Scripts.Models.Suggestors;
using Assets.Scripts.Models.Training;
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
    public class CalendarFlow
    {
        /// <summary>
        /// PlayerPrefs key for the lifetime count of completed user matches; it starts at 0 when
        /// absent and goes up by one per user fixture in OnMatchDayComplete.
        /// </summary>
        public const string GAMES_PLAYED_KEY = "user-games-played";

        private CalendarViewController calendarViewController;
        private Calendar calendar;
        private Team userTeam;
        /// <summary>
        /// A field initializer runs before the constructor body, so the constructor can already
        /// read divisions, the user and the calendar from this instance.
        /// </summary>
        private SaveGameData save = GenericSingleton<SaveGameData>.Instance;

        /// <summary>
        /// Filled on the first expired advert and reused after that, so the game texts are filtered
        /// only once per CalendarFlow.
        /// </summary>
        private List<GameText> advertMessages;

        public CalendarFlow()
        {
            foreach (Division division in save.Divisions.AllModels)
            {
                division.Update();
            }

            userTeam = save.User.Team;

            // Event handlers keyed by string; the user's team goes to the pick-team handler so it
            // knows which side to select for.
            Dictionary<string, ICalendarEventHandler> handlers = new Dictionary<string, ICalendarEventHandler>();
            handlers.Add("pick-team", new CalendarEventHandlers.PickTeamFlow(userTeam));
            handlers.Add("end-season", new CalendarEventHandlers.EndSeasonFlow());
            this.calendar = save.Calendar;
            this.calendar.OnDayComplete += HandleDayComplete;
            // Every day progression persists the whole save.
            this.calendar.OnDayProgressed += save.Save;
            this.calendar.CalendarEventHandlers = handlers;
            this.calendarViewController = new CalendarViewController(calendar, userTeam);
            // The view controller raises OnMatchDay with the day's fixtures, which is how a match
            // day enters this class.
            calendarViewController.OnMatchDay += HandleMatchDay;
        }
        /*SCHEDULE EVENT HANDLING*/
        private void HandleMatchDay(List<Fixture> fixtures)
        {
            // Only the first fixture involving the user is played interactively; any others are
            // handed to MatchDayFlow as OtherFixtures and simulated alongside it.
            var userFixture = fixtures.FirstOrDefault(f => f.InvolvesUser);
            if (userFixture != null)
            {
                MatchDayFlow matchDay = new MatchDayFlow();
                matchDay.HomeTeam = userFixture.HomeTeam;
                matchDay.AwayTeam = userFixture.AwayTeam;
                // A reference comparison against the user's team decides which side MatchDayFlow
                // treats as the user's for colours and squads.
                matchDay.UserIsHomeTeam = userFixture.HomeTeam == userTeam;
                matchDay.ChosenPlayers = save.User.LastSelectedTeam;
                matchDay.OnMatchesComplete += this.OnMatchDayComplete;
                matchDay.OtherFixtures = fixtures.Where(f => !f.InvolvesUser).ToList();
                matchDay.CompetitionType = userFixture.CompetitionType;
                matchDay.Run();
            }
            else
            {
                // With no user fixture, completion runs with null matches, so results are skipped
                // but suspensions, the event dispatch, the day advance and the save still happen.
                OnMatchDayComplete();
            }
        }

        /// <summary>
        /// matches is null on days the user does not play; results processing is then skipped
        /// entirely.
        /// </summary>
        private void OnMatchDayComplete(IMatch[] matches = null)
        {
            if (matches != null)
            {
                var competitionsToUpdate = new List<ICompetition>();
                var fixtures = calendar.TodaysMatches;
                UnityEngine.Debug.Log("TODAYS RESULTS");
                // Each played match is keyed by the fixture with the same home and away teams. A
                // match with no such fixture gives a null key and ToDictionary throws; two matches
                // for one fixture throw on the duplicate key.
                var fixtureUpdates = matches.ToDictionary(m => fixtures.FirstOrDefault(f => f.HomeTeam == m.HomeTeam.Team && f.AwayTeam == m.AwayTeam.Team));
                foreach (var fixture in fixtureUpdates.Keys)
                {
                    var match = fixtureUpdates[fixture];

                    // Score is indexed by the MatchTeam, so goals are read through the match's own
                    // home and away sides.
                    fixture.HomeGoals = match.Score[match.HomeTeam];
                    fixture.AwayGoals = match.Score[match.AwayTeam];
                    fixture.HasBeenPlayed = true;

                    var homeTeamStats = save.TeamStats.AllModels.FirstOrDefault(stats => stats.Team == fixture.HomeTeam);
                    var awayTeamStats = save.TeamStats.AllModels.FirstOrDefault(stats => stats.Team == fixture.AwayTeam);

                    homeTeamStats.Update(fixture);
                    awayTeamStats.Update(fixture);

                    // Competitions are gathered without duplicates so each one updates once, after
                    // every fixture of the day has its result.
                    if (!competitionsToUpdate.Contains(fixture.Competition))
                    {
                        competitionsToUpdate.Add(fixture.Competition);
                    }

                    if (fixture.InvolvesUser)
                    {
                        // This local userTeam hides the field inside the block; all four values
                        // are picked by which side has IsUserTeam set.
                        var userTeam = fixture.HomeTeam.IsUserTeam ? fixture.HomeTeam : fixture.AwayTeam;
                        var opponentTeam = fixture.HomeTeam.IsUserTeam ? fixture.AwayTeam : fixture.HomeTeam;
                        var userGoals = fixture.HomeTeam.IsUserTeam ? fixture.HomeGoals : fixture.AwayGoals;
                        var opponentGoals = fixture.HomeTeam.IsUserTeam ? fixture.AwayGoals : fixture.HomeGoals;

                        var result = fixture.ResultFor(userTeam);
                        // Injury notifications are built from the user's MatchTeam, the side that
                        // actually played.
                        UpdateInjuryNotifications(fixture.HomeTeam.IsUserTeam ? match.HomeTeam : match.AwayTeam);
                        Analytics.CustomEvent("user-match-complete", new Dictionary<string, object>()
                        {
                                {"user-quality", userTeam.GetOverall()},
                                {"opponent-quality", opponentTeam.GetOverall()},
                                {"user-score", userGoals},
                                {"opponent-score", opponentGoals},
                                {"result", result},
                                {"type", fixture.CompetitionType.ToString()}
                            });

                        var gamesPlayed = PlayerPrefs.GetInt(CalendarFlow.GAMES_PLAYED_KEY, 0);
                        gamesPlayed++;
                        PlayerPrefs.SetInt(CalendarFlow.GAMES_PLAYED_KEY, gamesPlayed);

                        // A second counter, for matches played today, is kept beside the lifetime
                        // count under a key owned by MatchRewardButton.
                        var gamesPlayedToday = PlayerPrefs.GetInt(ViewComponents.MatchRewardButton.GAMES_PLAYED_KEY_TODAY, 0);
                        gamesPlayedToday++;
                        PlayerPrefs.SetInt(ViewComponents.MatchRewardButton.GAMES_PLAYED_KEY_TODAY, gamesPlayedToday);

                        // The sponsorship benefit is a percentage: base 100 with benefit 15 gives
                        // 100 + 15 = 115 coins. Math.Round rounds halves to even, so base 10 with
                        // benefit 25 gives 12.5, which becomes 12.
                        var sponsorshipUpgradeBenefit = UpgradeHelper.GetCurrentLevelBenefit(Config.UpgradeConfig.Get("sponsorship")) / 100f;
                        int baseCoinReward = match.Config.CoinReward;
                        int finalCoinReard = (int)Math.Round(baseCoinReward + (baseCoinReward * sponsorshipUpgradeBenefit));

                        save.User.AddCoins(finalCoinReard, "match-played-reward");

                        // Any result other than "W" or "L" is treated as a draw when choosing the
                        // report text.
                        string type = result == "W" ? "win" : result == "L" ? "loss" : "draw";

                        GameText reportMessage = CollectionRandomizer.Random(GenericSingleton<ContentGenerator>.Instance.GetGameText().Where(x => x.Type == type));

                        save.Notifications.Add(new Notifications.Notification()
                        {
                            Type = NotificationType.MatchReport,
                            CreatedDate = System.DateTime.Now,
                            Body = reportMessage.Body,
                            Title = reportMessage.Title
                        });
                    }


                }

                // Runs after the loop so each competition sees every result recorded today.
                foreach (var comp in competitionsToUpdate)
                {
                    UnityEngine.Debug.Log("update competition: " + comp);
                    comp.Update();
                }

                // The stat increases get all of the day's matches, not only the user's.
                StatIncreaser.HandleMatchDayComplete(matches);
            }

            // Suspensions fall by one on every match day for every player, whether or not the user
            // played.
            foreach (var player in save.Players.AllModels)
            {
                player.ReduceSuspension();
            }

            // The user's fixture is read from TodaysMatches before the calendar advances; the
            // payload is null on days the user has no fixture.
            GameEvents.OnUserMatchPlayed.Dispatch(calendar.TodaysMatches.FirstOrDefault(f => f.InvolvesUser));
            this.calendar.NextDay();

            save.Save();
        }

        private void UpdateInjuryNotifications(MatchTeam team)
        {
            // Any squad member injured after the match, including an injury carried into it, gets
            // a notification about the first entry in their injury list.
            var playersInjured = team.AllPlayers.Values.Where(x => x.Player.IsInjured);
            foreach (MatchPlayer player in playersInjured)
            {
                save.Notifications.Add(Models.Notifications.NotificationsCreator.GetInjury(player.Player.Injuries[0], player.Player, false));
            }
        }

        private void HandleDayComplete()
        {
            // Energy gain is a flat amount plus stamina/100 of the stamina bonus: stamina 60 adds
            // 0.6 of it. Injured players get the gain multiplied by the injury modifier and lose
            // one day of injury.
            foreach (var player in save.Players.AllModels)
            {
                float increase = 0;
                increase += Config.GameConstants.FLAT_DAILY_ENERGY_RECHARGE; // flat rate of 5
                increase += ((player.Stamina / 100f) * Config.GameConstants.STAMINA_DAILY_ENERGY_RECHARGE); // plus an amount dependant on stamina attribute.

                if (player.IsInjured)
                {
                    increase *= Config.GameConstants.INJURY_ENERGY_RECHARGE_MODIFIER;
                    player.ReduceInjuries(1);
                }

                var vendingMachineBenefit = UpgradeHelper.GetCurrentLevelBenefit(Config.UpgradeConfig.Get("vending-machine")) / 100f;
                // The vending-machine percentage is applied and the gain rounded to a whole
                // number: a gain of 8 with benefit 10 becomes 8.8, then 9. Energy is then clamped
                // to 0–100.
                increase = (int)Math.Round(increase + (increase * vendingMachineBenefit));
                player.Energy = Mathf.Clamp(player.Energy + increase, 0, 100);
            }

            // Injury processing for the user's team runs after every player's injuries have
            // already been reduced by one above.
            CalenderInjuryProcessor.ProcessEndOfDay(save.User.Team);

            // ToArray copies the adverts so deleting one inside the loop does not change the
            // sequence being enumerated.
            foreach (var recruitmentAd in save.RecruitmentAds.AllModels.ToArray())
            {
                recruitmentAd.HandleDayPassed(calendar.CurrentDay);
                // An advert is removed once DaysLeft goes below zero, together with its responses
                // and the responding players who have not joined a team.
                if (recruitmentAd.DaysLeft < 0)
                {
                    save.RecruitmentAds.Delete(recruitmentAd);
                    save.RecruitmentAdResponses.Delete(recruitmentAd.Responses);
                    // Players with a team are kept, so anyone already signed from this advert
                    // survives its deletion.
                    var playersToDelete = recruitmentAd.Responses
                        .Where(r => r.Player != null && r.Player.Team == null)
                        .Select(r => r.Player);

                    save.Players.Delete(playersToDelete);

                    Analytics.CustomEvent("deleted-ad", new Dictionary<string, object>()
                    {
                            { "average-quality", recruitmentAd.AverageQuality }
                        });

                    //Show message from ad
                    if (advertMessages == null)
                    {
                        advertMessages = GenericSingleton<ContentGenerator>.Instance.GetGameText().Where(x => x.Type == "advert_expired").ToList();
                    }
                    var messsage = CollectionRandomizer.Random(advertMessages);
                    save.Notifications.Add(new Notifications.Notification()
                    {
                        Body = messsage.Body.Replace("ADVERT_TYPE", "Advert"),
                        CreatedDate = System.DateTime.Now,
                        Title = messsage.Title,
                        Type = NotificationType.Info
                    });
                }
                else if (recruitmentAd.DaysLeft == 1)
                {
                    Analytics.CustomEvent("ad-expiring", new Dictionary<string, object>()
                    {
                            { "average-quality", recruitmentAd.AverageQuality }
                        });

                    var messages = GenericSingleton<ContentGenerator>.Instance.GetGameText().Where(x => x.Type == "advert_expiring").ToList();
                    var message = CollectionRandomizer.Random(messages);
                    save.Notifications.Add(new Notifications.Notification()
                    {
                        Body = message.Body,
                        CreatedDate = System.DateTime.Now,
                        Title = message.Title,
                        Type = NotificationType.Info
                    });
                }
            }

            // Banter suggestions and training slots each get one notice per completed day.
            GenericSingleton<BanterSuggestor>.Instance.HandleDayOccured();
            foreach (var slot in save.TrainingSlots.AllModels)
            {
                slot.HandleDayEnded();
            }

            // Saves after all daily changes, so energy, injuries and deleted adverts persist
            // together.
            save.Save();
        }


    }
}
