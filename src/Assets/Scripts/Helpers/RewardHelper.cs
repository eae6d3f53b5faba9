/*
 * Runs a tiered reward track stored in PlayerPrefs under "player-reward-level": bronze, silver,
 * gold, then complete. GetReward builds a fresh random player from a template whose number rises
 * with the tier, paired with that tier's challenge list. Each challenge is marked complete by
 * comparing the user's current totals in the save data with its target. IncreaseRewardLevel
 * advances the stored tier and returns the new tier's reward. ResetRewardLevel puts the track back
 * to bronze.
 */
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
    public static class RewardHelper
    {
        /// <summary>
        /// Read from the singleton once, when this class is first used, and shared by every
        /// challenge builder.
        /// </summary>
        private static SaveGameData save = GenericSingleton<SaveGameData>.Instance;

        /// <summary>
        /// Expression-bodied, so each read builds new challenges and re-evaluates their completion
        /// against the current stats.
        /// </summary>
        private static Challenge[] bronzeChallenges => new Challenge[]
        {
            CreateMatchesPlayedChallenge(10),
            CreateMatchesWonChallenge(3),
            CreateCoinsEarnedChallenge(100),
            CreateBanterChallenge(25)
        };

        private static Challenge[] silverChallenges => new Challenge[]
        {
            CreateMatchesPlayedChallenge(35),
            CreateMatchesWonChallenge(15),
            CreateCoinsEarnedChallenge(750),
            CreateBanterChallenge(100),
            CreateGoalsChallenge(75)
        };

        private static Challenge[] goldChallenges => new Challenge[]
        {
            CreateMatchesPlayedChallenge(50),
            CreateMatchesWonChallenge(30),
            CreateCoinsEarnedChallenge(1500),
            CreateBanterChallenge(200),
            CreateGoalsChallenge(150)
        };

        public static KeyValuePair<Challenge[], Player> GetReward()
        {
            // An unset key counts as bronze.
            var level = PlayerPrefs.GetString("player-reward-level", "bronze");
            Player reward = null;
            Challenge[] challenges = null;

            // For "complete" or any unrecognised value no case matches, so both the challenges and
            // the player in the returned pair are null.
            switch (level)
            {
                case "bronze":
                    var bronzeTemplate = PlayerTemplateCreator.CreateTemplate(25, PlayerTemplateType.Normal);
                    // A new player is generated on each call, so two calls at the same tier return
                    // different players.
                    reward = GenericSingleton<PlayerCreator>.Instance.CreateRandomPlayer(bronzeTemplate);
                    challenges = bronzeChallenges;
                    break;

                case "silver":
                    var silverTemplate = PlayerTemplateCreator.CreateTemplate(50, PlayerTemplateType.Normal);
                    reward = GenericSingleton<PlayerCreator>.Instance.CreateRandomPlayer(silverTemplate);
                    challenges = silverChallenges;
                    break;

                case "gold":
                    var goldTemplate = PlayerTemplateCreator.CreateTemplate(75, PlayerTemplateType.Normal);
                    reward = GenericSingleton<PlayerCreator>.Instance.CreateRandomPlayer(goldTemplate);
                    challenges = goldChallenges;
                    break;
            }

            return new KeyValuePair<Challenge[], Player>(challenges, reward);
        }

        /// <summary>
        /// Advances one tier per call. "complete" has no case and is written back unchanged, so
        /// calls past gold keep returning the empty pair from GetReward.
        /// </summary>
        public static KeyValuePair<Challenge[], Player> IncreaseRewardLevel()
        {
            var level = PlayerPrefs.GetString("player-reward-level", "bronze");
            switch (level)
            {
                case "bronze":
                    level = "silver";
                    break;

                case "silver":
                    level = "gold";
                    break;

                case "gold":
                    level = "complete";
                    break;
            }
            // The new tier must be saved before GetReward runs, because GetReward reads the tier
            // back from PlayerPrefs.
            PlayerPrefs.SetString("player-reward-level", level);
            return GetReward();
        }

        public static void ResetRewardLevel()
        {
            PlayerPrefs.SetString("player-reward-level", "bronze");
        }

        public static Challenge CreateMatchesPlayedChallenge(int numberOfGames)
        {
            // Completion is a snapshot taken when the challenge is built. The user's team must
            // have a stats record; otherwise FirstOrDefault yields null and reading Played throws.
            var challenge = new Challenge
            {
                Title = $"Play {numberOfGames} Games",
                Type = ChallengeType.Football,
                Complete = save.TeamStats.AllModels.FirstOrDefault(x => x.Team.IsUserTeam).Played >= numberOfGames
            };

            return challenge;
        }

        public static Challenge CreateMatchesWonChallenge(int numberOfGames)
        {
            var challenge = new Challenge
            {
                Title = $"Win {numberOfGames} Games",
                Type = ChallengeType.Football,
                Complete = save.TeamStats.AllModels.FirstOrDefault(x => x.Team.IsUserTeam).Won >= numberOfGames
            };

            return challenge;
        }

        public static Challenge CreateBanterChallenge(int banterAmount)
        {
            var challenge = new Challenge
            {
                Title = $"Dish out {banterAmount} banter to the opponent teams",
                Type = ChallengeType.Banter,
                Complete = save.TeamStats.AllModels.FirstOrDefault(x => x.Team.IsUserTeam).Banter >= banterAmount
            };

            return challenge;
        }

        public static Challenge CreateGoalsChallenge(int amount)
        {
            var challenge = new Challenge
            {
                Title = $"Score a total of {amount} goals",
                Type = ChallengeType.Football,
                Complete = save.TeamStats.AllModels.FirstOrDefault(x => x.Team.IsUserTeam).Scored >= amount
            };

            return challenge;
        }

        public static Challenge CreateCoinsEarnedChallenge(int amount)
        {
            // Unlike the other challenges, this one reads the user's total coins earned instead of
            // the team's stats record.
            var challenge = new Challenge
            {
                Title = $"Earn {amount} coins",
                Type = ChallengeType.Coin,
                Complete = save.User.TotalCoinsEarned >= amount
            };

            return challenge;
        }
    }
}
