/*
 * Holds a fixed table that maps each player-instruction key to its event adjustments. Each
 * adjustment names an event type, a value and the position it applies in. shoot-on-sight touches
 * shooting in attack and midfield. keep-it-simple and run-at-them touch passing and dribbling in
 * attack, midfield and defence. All of them use a value of 10. The nested initializers add to the
 * list that the InstructionConfig constructor creates, so the table depends on that constructor.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;

namespace Assets.Scripts.Config
{
    public static class PlayerInstructionsConfig
    {
        /// <summary>
        /// Public and not readonly, so any caller can add, replace or remove instructions at run
        /// time; indexing with an unknown key throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, InstructionConfig> InstructionConfig = new Dictionary<string, InstructionConfig>()
        {
            {"shoot-on-sight", new InstructionConfig
            {
                EventChanceInfluencers =
                {
                    new EventChanceInfluencer
                    {
                       EventType = "shoot",
                       Value = 10,
                       InPosition = Position.Attack
                    },
                    new EventChanceInfluencer
                    {
                       EventType = "shoot",
                       Value = 10,
                       InPosition = Position.Midfield
                    },
                }
            }
            },
            {"keep-it-simple", new InstructionConfig
            {
                EventChanceInfluencers =
                {
                    new EventChanceInfluencer
                    {
                       EventType = "pass",
                       Value = 10,
                       InPosition = Position.Attack
                    },
                    new EventChanceInfluencer
                    {
                       EventType = "pass",
                       Value = 10,
                       InPosition = Position.Midfield
                    },
                    new EventChanceInfluencer
                    {
                       EventType = "pass",
                       Value = 10,
                       InPosition = Position.Defence
                    },

                }
            }
            },
            { "run-at-them", new InstructionConfig
            {
                EventChanceInfluencers =
                {
                    new EventChanceInfluencer
                    {
                       EventType = "dribble",
                       Value = 10,
                       InPosition = Position.Attack
                    },
                    new EventChanceInfluencer
                    {
                       EventType = "dribble",
                       Value = 10,
                       InPosition = Position.Midfield
                    },
                    new EventChanceInfluencer
                    {
                       EventType = "dribble",
                       Value = 10,
                       InPosition = Position.Defence
                    },

                }
            }
            }
        };
    }

    public class InstructionConfig
    {
        public InstructionConfig()
        {
            // The list must be allocated here: the config table fills it through collection
            // initializers, which would throw NullReferenceException on a null list.
            this.EventChanceInfluencers = new List<EventChanceInfluencer>();
        }

        public List<EventChanceInfluencer> EventChanceInfluencers { get; set; }
    }
}
