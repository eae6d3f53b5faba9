/*
 * Holds the static event tables and picks the next on-ball action for a player. Generate looks up
 * base weights for the current phase of play in BaseEventChancesByPosition. It raises or lowers
 * each weight with influencers from the player's major traits and active instructions, then draws
 * one event type at random. DifficultyRanges, Stats and Outcomes are keyed by the same MatchEvents
 * strings. In Outcomes, each event type has an entry for true and for false, which say what
 * follows: a further event, a change of possession or a step forward in the phase of play.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Models.Match.Events
{
    static class EventConfig
    {
        public const float STAT_DEVIATION = 0.5f;
        /// <summary>
        /// Each list sums to 100 before influencers are added. A goalkeeper's only action is a
        /// pass.
        /// </summary>
        public static readonly Dictionary<Position, List<EventChance>> BaseEventChancesByPosition = new Dictionary<Position, List<EventChance>>()
        {
            {Position.Goalkeeper, new List<EventChance> { 
                new EventChance(100, MatchEvents.PASS),
            }
            },

            {Position.Defence, new List<EventChance> { 
                new EventChance(55, MatchEvents.PASS),
                new EventChance(35, MatchEvents.DRIBBLE), 
                new EventChance(10, MatchEvents.SHOOT) }
            },
                        
            {Position.Midfield, new List<EventChance> { 
                new EventChance(40, MatchEvents.PASS),
                new EventChance(40, MatchEvents.DRIBBLE), 
                new EventChance(20, MatchEvents.SHOOT) }
            },
            
            {Position.Attack, new List<EventChance> { 
                new EventChance(30, MatchEvents.PASS),
                new EventChance(30, MatchEvents.DRIBBLE), 
                new EventChance(40, MatchEvents.SHOOT) }
            }
        };

        //how difficult these things are
        public static readonly Dictionary<String, Dictionary<Position, Range>> DifficultyRanges = new Dictionary<string, Dictionary<Position, Range>>()
        {
            {MatchEvents.SHOOT, new Dictionary<Position, Range>() {
                 {Position.Attack, new Range(20, 100) },
                 {Position.Midfield, new Range(50, 100)},
                 {Position.Defence, new Range(60, 100)} }
            },
            {MatchEvents.PASS, new Dictionary<Position, Range>() {
                 {Position.Attack, new Range(25, 95) },
                 {Position.Midfield, new Range(10, 90) },
                 {Position.Defence, new Range(5, 80) }, 
                 {Position.Goalkeeper, new Range(5, 40) }, }
            },
            {MatchEvents.DRIBBLE, new Dictionary<Position, Range>() {
                 {Position.Attack, new Range(40, 100) },
                 {Position.Midfield, new Range(15, 95)},
                 {Position.Defence, new Range(10, 70)} }
            }
        };

        /// <summary>
        /// Maps an event type to a stat name. Tackle and interception share "Tackling".
        /// </summary>
        public static readonly Dictionary<string, string> Stats = new Dictionary<string, string>()
        {
            {MatchEvents.SHOOT, "Shooting" },
            {MatchEvents.PASS, "Passing" },
            {MatchEvents.DRIBBLE, "Dribbling" },
            {MatchEvents.SAVE, "Goalkeeping" },
            {MatchEvents.TACKLE, "Tackling"},
            {MatchEvents.INTERCEPTION, "Tackling"}
        };

        /// <summary>
        /// Chains read as follows. If a pass's true entry applies, INTERCEPTION follows. If that
        /// interception's false entry applies, the phase of play advances by 1; if its true entry
        /// applies, possession turns over. SAVE's false entry leads to GOAL.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<bool, MatchEventResult>> Outcomes = new Dictionary<string, Dictionary<bool, MatchEventResult>>()
        {
            {MatchEvents.PASS,ConfigureOutcomes(EvtOutcome(MatchEvents.INTERCEPTION), ChangePosessionOutcome) },
            {MatchEvents.SHOOT, ConfigureOutcomes(EvtOutcome(MatchEvents.SAVE), ChangePosessionOutcome) },
            {MatchEvents.DRIBBLE,  ConfigureOutcomes(EvtOutcome(MatchEvents.TACKLE), ChangePosessionOutcome) },
            {MatchEvents.INTERCEPTION,  ConfigureOutcomes(ChangePosessionOutcome, AdvancePhaseOutcome) },
            {MatchEvents.SAVE,  ConfigureOutcomes(ChangePosessionOutcome, EvtOutcome(MatchEvents.GOAL)) },
            {MatchEvents.TACKLE, ConfigureOutcomes(ChangePosessionOutcome, AdvancePhaseOutcome)},
        };

        static Dictionary<bool, MatchEventResult> ConfigureOutcomes(MatchEventResult success, MatchEventResult fail)
        {
            var outcomes = new Dictionary<bool, MatchEventResult>();
            outcomes.Add(true, success);
            outcomes.Add(false, fail);
            return outcomes;
        }

        static MatchEventResult EvtOutcome(string evt)
        {
            return new MatchEventResult() { NextEvent = evt };
        }

        /// <summary>
        /// These are properties, not fields, so every use builds a new MatchEventResult. Outcome
        /// entries therefore never share one object.
        /// </summary>
        static MatchEventResult AdvancePhaseOutcome { get { return new MatchEventResult() { ChangeInPhaseOfPlay = 1 }; } }
        static MatchEventResult ChangePosessionOutcome { get { return new MatchEventResult() { TurnoverPosession = true }; } }
    }
}

namespace Match
{
    class MatchEventGenerator
    {
        public MatchEvent Generate(MatchPlayer primaryPlayer, Position currentPhaseOfPlay, int secondsPassed)
        {
            // The key is the phase of play, not the player's own position, so a defender in the
            // Attack phase uses the Attack weights. A phase missing from the table throws
            // KeyNotFoundException.
            List<EventChance> chancesToEvent = EventConfig.BaseEventChancesByPosition[currentPhaseOfPlay];

            var config = TraitConfiguration.Instance;
            IEnumerable<string> ownedTraits = primaryPlayer.Player.MajorTraits.Select(t => t.Name);
            // Keeps the influencers of every configured trait whose key is among the player's
            // major trait names. The query is lazy and runs again on each use in the loop below.
            IEnumerable<EventChanceInfluencer> eventInfluencers = config.Traits.Where(t => ownedTraits.Contains(t.Key)).SelectMany(t => t.Value.EventChanceInfluencers);

            Dictionary<string, InstructionConfig> instructionList = PlayerInstructionsConfig.InstructionConfig;
            var instructions = primaryPlayer.ActiveInstructions;
            // Likewise collects influencers from instruction configs whose keys appear in
            // ActiveInstructions.
            IEnumerable<EventChanceInfluencer> instructionsInfluencers = instructionList.Where(i => instructions.Contains(i.Key)).SelectMany(i => i.Value.EventChanceInfluencers);


            Randomizer<string> evtRandomiser = new Randomizer<string>();
            foreach (EventChance evtChance in chancesToEvent)
            {
                int chance = evtChance.Chance;
                // Only influencers for this event type and the current phase apply. For example,
                // in the Midfield phase, a +15 SHOOT influencer raises shoot from 20 to 35, while
                // pass and dribble stay at 40.
                foreach (EventChanceInfluencer influencer in instructionsInfluencers.Where(i => i.ShouldInfluence(evtChance.EventType, currentPhaseOfPlay)))
                {
                    chance += influencer.Value;
                }
                foreach (EventChanceInfluencer cInfluencer in eventInfluencers.Where(m => m.ShouldInfluence(evtChance.EventType, currentPhaseOfPlay)))
                {
                    chance += cInfluencer.Value;
                }

                evtRandomiser.AddChance(chance, evtChance.EventType);
            }
            String eventType = evtRandomiser.Randomize();
            // The event gets fresh ProcessableMatchEventArgs, with HasBeenProcessed false, for
            // later processing. It has no parent event and a Time of 0 until SetTime is called.
            return new MatchEvent(eventType, primaryPlayer, args: new ProcessableMatchEventArgs());
        }
    }
}
