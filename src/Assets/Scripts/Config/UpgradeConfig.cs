/*
 * Defines the club upgrades that can be bought and how their cost and benefit grow per level. A
 * static constructor builds one shared dictionary of eleven configs keyed by ID, and Get, All and
 * Coaches read from it. Each config computes a linear cost and benefit for a given level. Coach
 * upgrades are recognised in two ways: IsCoach checks the CoachToStats map, while Coaches filters
 * keys that contain "coach". Both pick out the same six entries here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Config
{
    public class UpgradeConfig
    {
        /// <summary>
        /// Maps each coach upgrade ID to the name of the stat it trains, e.g. attack-coach to
        /// Shooting and defence-coach to Tackling.
        /// </summary>
        public static readonly Dictionary<string, string> CoachToStats = new Dictionary<string, string>() 
        { 
            {"goalkeeping-coach", "Goalkeeping"}, 
            {"attack-coach" , "Shooting"},
            { "passing-coach", "Passing"},
            {"dribbling-coach", "Dribbling" },
            { "defence-coach" , "Tackling" },
            { "stamina-coach" , "Stamina" }
        };

        public static readonly int[] CoachSlotUnlockLevels = new int[] {1, 3, 5};

        /// <summary>
        /// Static field initializers run before this body, so CoachToStats exists first;
        /// UpgradeConfigs has no initializer, so this assignment is what fills it.
        /// </summary>
        static UpgradeConfig()
        {
            UpgradeConfigs = new Dictionary<string, UpgradeConfig>()
            {
                { "scouting-network", new UpgradeConfig("scouting-network","Scouting Network","Reduces the cost of scouting players.", 20,10, 10, "Scouting Cost Reduction" , "%", 5)},
                { "recruitment-board", new UpgradeConfig("recruitment-board","Recruitment Board","Increases the quality of players that respond to recruitment ads.", 40,80,5, "Quality Increase", "%", 5)},
                { "sponsorship", new UpgradeConfig("sponsorship","Sponsorship","Increases revenue per match", 50,75,100, "Revenue Increase" , "%", 5)},
                { "physio", new UpgradeConfig("physio","Physio","Reduces injury recovery time.", 20,20,10, "Reduction" , "%", 5)},
                { "vending-machine", new UpgradeConfig("vending-machine","Vending Machine","Increases energy recovery rate outside of match.", 15,10,10, "Increased" , "%", 5)},
                { "attack-coach", new UpgradeConfig("attack-coach","Attacking Coach","Players can be trained in SHOOTING.", 100,100,3, string.Empty, string.Empty, 5)},
                { "passing-coach", new UpgradeConfig("passing-coach","Passing Coach","Players can be trained in PASSING.", 100,100,3, string.Empty, string.Empty, 5)},
                { "dribbling-coach", new UpgradeConfig("dribbling-coach","Dribbling Coach","Players can be trained in DRIBBLING.", 100,100,3, string.Empty, string.Empty, 5)},
                { "defence-coach", new UpgradeConfig("defence-coach","Defence Coach","Players can be trained in TACKLING.", 100,100,3, string.Empty, string.Empty, 5)},
                { "goalkeeping-coach", new UpgradeConfig("goalkeeping-coach","Goalkeeping Coach","Players can be trained in GOALKEEPING.", 100,100,3, string.Empty, string.Empty, 5)},
                { "stamina-coach", new UpgradeConfig("stamina-coach","Fitness Coach","Players can be trained in STAMINA.", 100,100,3, string.Empty, string.Empty, 5)},
            };
        }

        private static Dictionary<string, UpgradeConfig> UpgradeConfigs;

        public UpgradeConfig(string id, string name, string description, int baseCost, int additionalCostPerlevel, int benefitPerLevel = 0,string benefitTitle = "", string benefitUnit = "" , int maxLevel = 5)
        {
            this.ID = id;
            this.Name = name;
            this.Description = description;
            this.BaseCost = baseCost;
            this.AdditionalCostPerLevel = additionalCostPerlevel;
            this.BenefitPerLevel = benefitPerLevel;
            this.MaxLevel = maxLevel;
            this.BenefitUnit = benefitUnit;
            this.BenefitTitle = benefitTitle;
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string BenefitTitle { get; set; }
        public string BenefitUnit { get; set; }
        public int BaseCost { get; set; }
        public int AdditionalCostPerLevel { get; set; }
        public int BenefitPerLevel { get; set; }
        public int MaxLevel { get; set; }
        public bool IsCoach { get { return CoachToStats.ContainsKey(ID); } }

        /// <summary>
        /// Level 1 costs exactly BaseCost, and each further level adds AdditionalCostPerLevel:
        /// sponsorship at level 3 costs 50 + 75 * 2 = 200. The level is not checked against
        /// MaxLevel, and level 0 gives BaseCost minus one step.
        /// </summary>
        public int GetCostForLevel(int level)
        {
            var baseCost = this.BaseCost;
            var additionalCost = this.AdditionalCostPerLevel * (level - 1);
            return baseCost + additionalCost;
        }

        /// <summary>
        /// Benefit grows linearly from zero: sponsorship at level 3 gives 100 * 3 = 300.
        /// </summary>
        public int GetBenefitForLevel(int level)
        {
            return this.BenefitPerLevel * level;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an ID not in the table.
        /// </summary>
        public static UpgradeConfig Get(string id)
        {
            return UpgradeConfigs[id];
        }

        /// <summary>
        /// Returns the shared dictionary itself, so any change a caller makes is seen by every
        /// later lookup.
        /// </summary>
        public static Dictionary<string, UpgradeConfig> All
        {
            get
            {
                return UpgradeConfigs;
            }
        }
        /// <summary>
        /// Builds a new dictionary, re-keyed by each config's ID, on every call. Selection is by
        /// substring of the key, so any key containing "coach" is included.
        /// </summary>
        public static Dictionary<string, UpgradeConfig> Coaches
        {
            get
            {
                return UpgradeConfigs.Where(kvp => kvp.Key.Contains("coach")).Select(kvp => kvp.Value).ToDictionary(v => v.ID);
            }
        }


    }
}
