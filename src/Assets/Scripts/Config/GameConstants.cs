/*
 * Holds game-wide tuning numbers for matches, energy, leagues, shop prices, rewards and player
 * costs, and a few helpers that read them. GetProductCost looks up a shop price by string key.
 * GetScoutingCost applies the scouting-network upgrade discount to a private base cost. Two colour
 * helpers map a number onto fixed bands of RGB colours.
 */
using Assets.Scripts.Helpers;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Config
{
    public static class GameConstants
    {
 		public const string SOUND_STATE_KEY = "sound-state";

        // Match logic constants
        public const int SECONDS_PER_MATCH = 3600;
        public const int HALF_TIME_LENGTH = 500;
        public const int MAX_SUBS = 3;
        public const float ENERGY_DRAIN_RATE = 0.00041666668f; // i.e. once every 40 minutes
        public const float ENERGY_RECHARGE_RATE = 0.0035f;
        public const float HIGH_WORKRATE_ENERGY_DRAIN_MODIFIER = 1.75f;
        public const float IRON_LUNGS_ENERGY_DRAIN_MODIFIER = 1.35f;
        public const float EVENT_ENERGY_DRAIN_MODIFIER = 2.0f;
        public const float FLAT_DAILY_ENERGY_RECHARGE = 5f;
        /// <summary>
        /// Six times the flat daily amount: 5 × 6 = 30.
        /// </summary>
        public const float STAMINA_DAILY_ENERGY_RECHARGE = FLAT_DAILY_ENERGY_RECHARGE * 6;
        public const float INJURY_ENERGY_RECHARGE_MODIFIER = 0.1f;
        public const int LEAGUE_SIZE = 10;
        public const int PROMOTION_PLACES = 1;
        public const int RELEGATION_PLACES = 1;
        public const int DIVISION_COUNT = 4;
		public const int MAX_SQUAD_SIZE = 20;

        // Shop prices
		static readonly Dictionary<string, int> costs = new Dictionary<string, int>
		{
			{ MAGIC_SPRAY_NAME, MAGIC_SPRAY},
			{ TAXI_NAME, TAXI},
			{ ENERGY_DRINK_NAME, ENERGY_DRINK},
			{ REDESIGN_PLAYER_NAME, REDESIGN_PLAYER_COST},
			{ UNLOCK_TRAINING_NAME, UNLOCK_TRAINING_COST}
		};

		/// <summary>
		/// These constants can feed the costs dictionary declared above them because const values
		/// are fixed when compiled, not set in declaration order.
		/// </summary>
		const string MAGIC_SPRAY_NAME = "magic-spray";
		public const int STARTING_COINS = 100;
		public const int MAGIC_SPRAY = 100;

		const string TAXI_NAME = "taxi";
		public const int TAXI = 100;

		const string ENERGY_DRINK_NAME = "energy-drink";
		public const int ENERGY_DRINK = 50;

		const string REDESIGN_PLAYER_NAME = "redesign";
		public const int REDESIGN_PLAYER_COST = 25;

		const string UNLOCK_TRAINING_NAME = "unlock_training";
		public const int UNLOCK_TRAINING_COST = 500;
		/// <summary>
		/// An unknown name returns 0 instead of throwing: "taxi" gives 100, any unlisted name 0. A
		/// null name throws from ContainsKey.
		/// </summary>
		public static int GetProductCost(string productName)
		{
			if(costs.ContainsKey(productName))
				return costs[productName];
			return 0;
		}

		// other Monetization stuff
		public const int VIDEO_REWARD = 250;
		public const int FB_SHARE_REWARD = 50;
		public const int FB_INVITE_REWARD = 100;
		public const int SPONSER_REWARD = 100;
		public const int MATCH_REWARD = 10;

		// totally not Flappy Bird inspired grant system (whatever the heck that is)
		public static readonly int[] LEAGUE_POSITION_REWARDS = new int[10] {300,150,100,90,80,70,60,50,40,30};
		public const int INITIAL_DAILY_REWARD = 10;
		public const int MAX_DAILY_REWARD = 250;
		/// <summary>
		/// One entry per division (DIVISION_COUNT is 4), as the ten-entry table above has one per
		/// league place (LEAGUE_SIZE is 10).
		/// </summary>
		public static readonly int[] LEAGUE_POSITION_REWARDS_DIVISION_SCALE = new int[4] {4,3,2,1};

		// player costs
		public const float PLAYER_BASE_COST = 40f;
		public const float QUALITY_COST_MULTIPLIER = 2.5f;
        public const float COST_RANDOMIZER = 20f;
		public static int GetScoutingCost()
		{
			// The upgrade benefit is read as a percentage: a benefit of 20 gives a rate of 0.2 and
			// a cost of floor(35 − 7) = 28.
			var upgrade = UpgradeConfig.Get("scouting-network");
			var upgradeRate = UpgradeHelper.GetCurrentLevelBenefit(upgrade) / 100f;
			return Convert.ToInt32(Math.Floor(SCOUT_COST - (SCOUT_COST * upgradeRate)));
		}

		// Ads
		public const int AD_DURATION = 14;
		public const int AD_REPONSES = 10;
		public const int AD_COST = 50;

		/// <summary>
		/// Callers only see this through GetScoutingCost's discounted result.
		/// </summary>
		const int SCOUT_COST = 35;

		// Match events
		public const int MIN_QUALITY_RANGE = 10;
		public const int MAX_QUALITY_RANGE = 20;

        /// <summary>
        /// Gets the color of a certain value based of thresholds for free agents.
        /// </summary>
        /// <returns>The value based color.</returns>
        /// <param name="value">Value.</param>
        public static Color GetValueBasedColor(float value)
        {
            // Channels are given as 0–255 and scaled to Unity's 0–1 float range.
            System.Func<int, int, int, Color> getColor = (r,g,b) => {
                return new Color((float)r / 255, (float)g / 255, (float)b / 255);
            };

            // Bands are tested from the lowest up, so each threshold is an exclusive upper bound:
            // 9.9 takes the first colour, 10 the second, and 75 or more the last.
            if(value < 10)
            {
                return getColor(255, 53, 0);
            } else if(value < 30)
			{
				return getColor(255, 86, 1);
			} else if(value < 50)
			{
				return getColor(255,232,119);
			} else if(value < 75)
			{
				return getColor(103, 204, 142);
			} else
			{
				return getColor(40, 153, 118);
			}
        }
        
        /// <summary>
        /// Gets the color of a certain value based of thresholds for player stats in the "player details" screen.
        /// </summary>
        /// <returns>The stat value based color.</returns>
        /// <param name="value">Value.</param>
		public static Color GetStatValueBasedColor(float value)
		{
			System.Func<int, int, int, Color> getColor = (r, g, b) =>
			{
				return new Color((float)r / 255, (float)g / 255, (float)b / 255);
			};

			// Below 30 is white; higher bands step through darker greens, so 60 falls in the 50–75
			// band.
			if(value < 30)
			{
				return getColor(255, 255, 255);
			} else if(value < 50)
			{
				return getColor(0, 168, 28);
			} else if(value < 75)
			{
				return getColor(70, 140, 0);
			} else
			{
				return getColor(51, 102, 0);
			}
		}

	}
}
