/*
 * Singleton registry of trait configurations. Init loads every text asset under the TraitConfigs
 * resources folder, parses each one as JSON into a TraitConfig, and stores it by its Name. Traits
 * stays empty until Init runs.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Models.Match
{
    public class TraitConfiguration : GenericSingleton<TraitConfiguration>
    {
        public Dictionary<string, TraitConfig> Traits { get; private set; }

        public TraitConfiguration() 
        {
            Traits = new Dictionary<string, TraitConfig>();
        }

        public void Init() {
            var configs = Resources.LoadAll<TextAsset>("TraitConfigs");
            foreach(var config in configs) {
                var trait = JsonUtility.FromJson<TraitConfig>(config.text);
                // A later asset with the same Name replaces the earlier one, and calling Init
                // again overwrites entries without clearing the dictionary.
                Traits[trait.Name] = trait;
            }
        }
    }

    /// <summary>
    /// Marked serializable so JsonUtility can fill its public fields from the JSON text.
    /// </summary>
    [System.Serializable]
    public class TraitConfig
    {
        public string Name;
        public EventChanceInfluencer[] EventChanceInfluencers;
        public CalculationInfluencer[] CalculationInfluencers;
        public OutcomeInfluencer[] OutcomeInfluencers;
    }
}
