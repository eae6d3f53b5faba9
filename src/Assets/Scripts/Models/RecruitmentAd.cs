/*
 * Models a recruitment advert and the candidate players who answer it. GenerateResponses creates
 * each response's player from a template whose quality is raised by the recruitment-board upgrade.
 * For each response it then rolls when it appears, how long it stays, a visible overall-rating
 * window and a cost. HandleDayPassed ticks the advert and each response once per day, and a
 * response only counts down once its start date is reached.
 */
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Config;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class RecruitmentAd : IModel
    {
        /// <summary>
        /// Pool of templates drawn at random for the responses after the first share.
        /// </summary>
        private PlayerTemplateType[] randomTemplates = new PlayerTemplateType[] {
            PlayerTemplateType.Defender,    PlayerTemplateType.Dribbler,
            PlayerTemplateType.MidfieldGeneral, PlayerTemplateType.Midfielder,
            PlayerTemplateType.PlayMaker,   PlayerTemplateType.Striker      };

        public RecruitmentAd()
        {
            Responses = new List<RecruitmentAdResponse>();
        }

        public int? ID { get; set; }

        public List<RecruitmentAdResponse> Responses { get; set; }

        public int DaysLeft { get; set; }

        public int AverageQuality { get; set; }

        public void HandleDayPassed(DateTime day)
        {
            foreach (var response in Responses)
            {
                response.HandleDayPassed(day);
            }

            DaysLeft--;
        }

        public void AddResponse(RecruitmentAdResponse response)
        {
            // Sets the back-reference so the response can reach its advert.
            response.Ad = this;
            Responses.Add(response);
        }

        public void GenerateResponses(int responses, DateTime currentDate)
        {
            var upgradeConfig = UpgradeConfig.Get("recruitment-board");
            // The level benefit is divided by 100; a benefit of 20 gives 0.2, so an AverageQuality
            // of 50 becomes 60.
            var benefit = UpgradeHelper.GetCurrentLevelBenefit(upgradeConfig) / 100f;
            var newAverage = (int)Math.Round(AverageQuality + (AverageQuality * benefit));

            for (int i = 0; i < responses; i++)
            {
                // Responses up to index 10% of the count are always PlayMakers: indices 0 to 2
                // when there are 20 responses, and only index 0 when there are 5.
                var randomTemplate = i <= (int)(responses * 0.1f)
                                ? PlayerTemplateType.PlayMaker
                                : CollectionRandomizer.Random(randomTemplates);

                var template = PlayerTemplateCreator.CreateTemplate(newAverage, randomTemplate);

                var response = new RecruitmentAdResponse();
                response.Player = GenericSingleton<PlayerCreator>.Instance.CreateRandomPlayer(template);
                AddResponse(response);

                // Integer Random.Range excludes the max, so with DaysLeft 10 the start falls 1 to
                // 8 days away. DaysLeft must be set before this call.
                var randomDaysTillStart = UnityEngine.Random.Range(1, DaysLeft - 1);
                response.StartDate = currentDate.AddDays(randomDaysTillStart);

                var show_for_days_left = DaysLeft - randomDaysTillStart;
                // The response stays for the advert's days remaining after its start, at least 3
                // where possible; a start 4 days into a 10-day advert leaves 6, giving 3 to 5
                // days.
                response.DaysLeft = UnityEngine.Random.Range(Math.Min(3, show_for_days_left), show_for_days_left);

                // Bell curve stat
                var overall = response.Player.OverallRating;
                var stat_range = UnityEngine.Random.Range(10, 20);
                var stat_curve = RandomUtils.BellCurveRandom(0, stat_range, 1);
                var lower = overall - stat_curve;
                // The shown window is stat_range wide and sits stat_curve below the true overall.
                // With overall 60, range 15 and curve 5, it shows 55 to 70, clamped to 0 to 100.
                var upper = lower + stat_range;

                response.LowerOverallRating = Mathf.Clamp(lower, 0, 100);
                response.UpperOverallRating = Mathf.Clamp(upper, 0, 100);

                var baseCost = 40f;
                var perOverall = 2.5f * response.Player.OverallRating;
                var fuzzyFactor = UnityEngine.Random.Range(-20f, 20f);
                // An overall of 60 gives 40 + 150, plus or minus up to 20, so 170 to 210 before
                // truncation to int.
                var totalCost = baseCost + perOverall + fuzzyFactor;
                
                response.Cost = (int)(totalCost);
            }
        }
    }

    public class RecruitmentAdResponse : IModel
    {
        public RecruitmentAdResponse()
        {
        }

        public int? ID { get; set; }
        public int DaysLeft { get; set; }
        public DateTime StartDate { get; set; }
        public Player Player { get; set; }
        public RecruitmentAd Ad { get; set; }
        public int Cost { get; set; }
        public int LowerOverallRating { get; set; }
        public int UpperOverallRating { get; set; }
        public bool Scouted { get; set; }

        /// <summary>
        /// Counts down only on days on or after StartDate.
        /// </summary>
        public void HandleDayPassed(DateTime day)
        {
            if (day.Date >= StartDate)
            {
                DaysLeft--;
            }
        }

        public void RemovePlayer()
        {
            Player = null;
        }
    }
}
