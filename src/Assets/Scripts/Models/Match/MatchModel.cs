/*
 * Runs a match one simulated second per Tick: chooses or generates an event, resolves it, updates
 * possession, phase of play and score, drains energy, then notifies observers and event
 * subscribers. Event choice has a fixed priority: a pending follow-up, then a scheduled event
 * whose time has come, then a freshly generated event once enough idle seconds have passed.
 * Resolving a processable event can store a follow-up in nextEvent, which is handled on the next
 * tick. Observers are set up once in the constructor and receive every tick and event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Models.Match.Observers;
using Match;
using UnityEngine;

namespace Assets.Scripts.Models.Match
{
    public class MatchModel : IMatch
    {
        public event Action<int> OnMatchTickOccurred;
        public event Action<IMatch, MatchTeam> OnGoalScored;
        public event Action<MatchEvent> OnMatchEventOccurred;

        public MatchTeam HomeTeam { get; private set; }
        public MatchTeam AwayTeam { get; private set; }
        /// <summary>
        /// AttackingTeam is only ever set to HomeTeam, AwayTeam or the result of GetOppositeTeam,
        /// so the null branch is reached only if those references change.
        /// </summary>
        public MatchTeam DefendingTeam
        {  
            get
            {
                if(AttackingTeam == HomeTeam)
                {
                    return AwayTeam;
                }
                else if (AttackingTeam == AwayTeam)
                {
                    return HomeTeam;
                }

                return null;
            } 
        }
        public MatchTeam AttackingTeam { get; private set; }
        public Position CurrentPhaseOfPlay { get; private set; }
        public int MatchSecondsPassed { get; private set; }
        public MatchConfig Config { get; private set; }
        public Dictionary<MatchTeam, int> Score { get; private set; }

        public Possession CurrentPossession
        {
            get
            {
                // Any attacking side other than HomeTeam reports as Away.
                return AttackingTeam == HomeTeam ? Possession.Home : Possession.Away;
            }
        }
        
        public MatchObserver CurrentLock { get; private set; }
        public bool HasMatchEnded { get; private set; }
        private TraitConfiguration traitConfiguration = GenericSingleton<TraitConfiguration>.Instance;

        private MatchEvent lastEvent;
        private MatchEvent nextEvent;
        /// <summary>
        /// Keyed by match second; several events for the same second queue up and come out in the
        /// order they were scheduled.
        /// </summary>
        private Dictionary<int, Queue<MatchEvent>> scheduledMatchEvents;
        private MatchEventGenerator eventGenerator;
        private MatchEventProcessor eventProcessor;
        private List<MatchObserver> matchObservers;
        /// <summary>
        /// Counts only ticks that used neither a follow-up nor a scheduled event.
        /// </summary>
        private int matchSecondsSinceLastMatchEvent;
        private int matchEventFrequency = 2; // Events per minute

        public MatchModel(MatchConfig config)
        {
            traitConfiguration.Init();
            Config = config;

            // Goals are credited through Score[evt.PrimaryPlayer.Team], so players' MatchTeam
            // references must be these same config instances.
            Score = new Dictionary<MatchTeam, int>();
            Score[config.HomeTeam] = 0;
            Score[config.AwayTeam] = 0;

            HomeTeam = config.HomeTeam;
            AwayTeam = config.AwayTeam;

            CurrentPhaseOfPlay = Position.Midfield;
            // The side that kicks off is chosen at random.
            AttackingTeam = UnityEngine.Random.Range(0, 2) == 0 ? HomeTeam : AwayTeam;

            eventGenerator = new MatchEventGenerator();
            eventProcessor = new MatchEventProcessor();
            scheduledMatchEvents = new Dictionary<int, Queue<MatchEvent>>();

            matchObservers = new List<MatchObserver>();
            // Duplicate observers in the config are skipped, so each gets SetUp and each callback
            // once.
            foreach (MatchObserver observer in config.Observers)
            {
                if(!matchObservers.Contains(observer))
                {
                    matchObservers.Add(observer);
                    observer.SetUp(this);
                }
            }
        }

        /// <summary>
        /// Simulates seconds 0 through Config.Length inclusive. The tick after that only sets
        /// HasMatchEnded, and OnMatchTickOccurred still fires once more with the unchanged count;
        /// later ticks do nothing.
        /// </summary>
        public void Tick()
        {
            if(!HasMatchEnded)
            {
                if (this.MatchSecondsPassed <= this.Config.Length)
                {
                    // The event is resolved before energy is drained, so DrainEnergy sees this
                    // tick's event in lastEvent.
                    DoEventProcess();
                    DrainEnergy();

                    foreach(MatchObserver observer in matchObservers)
                    {
                        observer.HandleMatchTick(MatchSecondsPassed);
                    }
                    MatchSecondsPassed++;
                }
                else
                {
                    HasMatchEnded = true;
                }

                if(OnMatchTickOccurred != null)
                {
                    OnMatchTickOccurred(MatchSecondsPassed);
                }
            }
        }

        /// <summary>
        /// Overwrites any follow-up that is already pending.
        /// </summary>
        public void SetNextEvent(MatchEvent evt)
        {
            this.nextEvent = evt;
        }

        public void ScheduleEvent(MatchEvent matchEvent, int time)
        {
            if(!scheduledMatchEvents.ContainsKey(time))
            {
                scheduledMatchEvents.Add(time, new Queue<MatchEvent>());
            }

            scheduledMatchEvents[time].Enqueue(matchEvent);
        }

        private void DrainEnergy()
        {
            // Subs are included as well: they recover energy, while everyone else drains.
            List<MatchPlayer> gameParticipants = HomeTeam.AllPlayers.Values.ToList();
            gameParticipants.AddRange(AwayTeam.AllPlayers.Values);

            List<MatchPlayer> subs = HomeTeam.Subs.ToList();
            subs.AddRange(AwayTeam.Subs);

            foreach(MatchPlayer player in gameParticipants)
            {
                // Extra drain applies only to the primary player of this tick's event, and only
                // for event types listed as energy draining.
                bool involvedInCurrentEvent = lastEvent != null
                    && lastEvent.PrimaryPlayer == player
                    && MatchEvents.EnergyDrainingEvents.Contains(lastEvent.EventType);

                bool sub = subs.Contains(player);


                player.ChangeEnergy(involvedInCurrentEvent, sub);
            }
        }

        private void DoEventProcess()
        {
            // Clearing lastEvent means a tick without an event gives no one the extra event drain.
            lastEvent = null;
            MatchEvent evt = null;

            if (nextEvent != null) // Follow-Up Event
            {
                if (nextEvent.Args is ProcessableMatchEventArgs) // Need to generate a defender for defensive event.
                {
                    // A follow-up with processable args needs an opponent to act. The defender is
                    // drawn from the defending team at the position mirroring the phase, falling
                    // back to every outfield player when none fit.
                    MatchPlayer defender = DefendingTeam.GetAvailablePlayersForEventInPosition(CurrentPhaseOfPlay.Opposite(), true).Random();
                    nextEvent.SetPrimaryPlayer(defender);
                }

                evt = nextEvent;
                nextEvent = null;
            }
            else
            {
                // Any time slot at or before the current second qualifies, so an event scheduled
                // for a second already passed still fires later. With no match, the default pair
                // has a null Value.
                var scheduledEvents = scheduledMatchEvents.FirstOrDefault(e => e.Key <= MatchSecondsPassed);

                if (scheduledEvents.Value != null && scheduledEvents.Value.Count > 0) // Event has been scheduled
                {
                    // Only one scheduled event is taken per tick; an emptied queue is removed so
                    // the lookup cannot return it again.
                    evt = scheduledEvents.Value.Dequeue();
                    if (scheduledEvents.Value.Count == 0)
                    {
                        scheduledMatchEvents.Remove(scheduledEvents.Key);
                    }
                }
                else
                {
                    matchSecondsSinceLastMatchEvent++;
                    // With 2 events per minute the threshold is 30, so an event is generated on
                    // the 31st idle tick.
                    if (matchSecondsSinceLastMatchEvent > (60 / matchEventFrequency))
                    {
                        matchSecondsSinceLastMatchEvent = 0;

                        var possiblePlayers = AttackingTeam.GetAvailablePlayersForEventInPosition(CurrentPhaseOfPlay);

                        // If no player is available, the counter has still been reset and this
                        // tick has no event.
                        if (possiblePlayers.Count > 0)
                        {
                            MatchPlayer player = possiblePlayers.Random();
                            evt = eventGenerator.Generate(player, CurrentPhaseOfPlay, MatchSecondsPassed);
                        }
                    }
                }
            }

            if (evt != null)
            {
                lastEvent = evt;

                // After a goal, play restarts at midfield with the other side attacking. The goal
                // is credited to the scorer's team rather than to AttackingTeam.
                if (evt.EventType == "goal") // Goal
                {
                    CurrentPhaseOfPlay = Position.Midfield;
                    AttackingTeam = GetOppositeTeam(AttackingTeam);

                    Score[evt.PrimaryPlayer.Team]++;

                    if(OnGoalScored != null)
                    {
                        OnGoalScored(this, evt.PrimaryPlayer.Team);
                    }
                }
                else if (evt.Args is ProcessableMatchEventArgs)
                {
                    MatchTeam primaryPlayerTeam = evt.PrimaryPlayer.Team;
                    // Overalls are taken from the primary player's side, so a defender's event is
                    // rated with the defending team as "team".
                    int primaryTeamOverall = primaryPlayerTeam.Team.GetOverall();
                    int defendingTeamOverall = GetOppositeTeam(primaryPlayerTeam).Team.GetOverall();

                    MatchEventResult eventResult = eventProcessor.Process(evt, primaryTeamOverall, defendingTeamOverall);

                    if (eventResult.NextEvent != null) // Follow-Up Event
                    {
                        // A goal follow-up takes its scorer from the nearest "shoot" ancestor
                        // found from the resolved event. Any other follow-up gets fresh
                        // processable args, so next tick assigns it a defender.
                        nextEvent = new MatchEvent(eventResult.NextEvent, null, evt, null);

                        if(nextEvent.EventType == "goal") // Follow-Up is Goal - set the right player.
                        {
                            MatchEvent shootEvent = MatchEventHelper.GetAncestor(evt, "shoot");
                            nextEvent.SetPrimaryPlayer(shootEvent.PrimaryPlayer);
                        }
                        else
                        {
                            nextEvent.SetArgs(new ProcessableMatchEventArgs()); // Follow-Up Processable Event
                        }
                    }
                    
                    // A turnover hands the ball over and mirrors the phase to the new attackers'
                    // view before the phase shift is applied.
                    if (eventResult.TurnoverPosession)
                    {
                        AttackingTeam = GetOppositeTeam(AttackingTeam);
                        CurrentPhaseOfPlay = CurrentPhaseOfPlay.Opposite();
                    }
                    // The phase is kept within enum values 0..3. Example: phase 2 with a change of
                    // +2 ends at 3.
                    CurrentPhaseOfPlay = (Position)Mathf.Clamp((int)CurrentPhaseOfPlay + eventResult.ChangeInPhaseOfPlay, 0, 3);
                }
                else if (evt.Args is CallbackEventArgs)
                {
                    CallbackEventArgs args = (CallbackEventArgs) evt.Args;
                    args.Callback(evt);
                }

                // The event is time-stamped after resolution and before observers and subscribers
                // see it.
                evt.SetTime(MatchSecondsPassed);

                matchObservers.ForEach(o => o.HandleMatchEvent(evt));
                if (OnMatchEventOccurred != null) OnMatchEventOccurred(evt);
            }
        }

        private MatchTeam GetOppositeTeam(MatchTeam matchTeam)
        {
            // Any team other than HomeTeam maps to HomeTeam.
            return matchTeam == HomeTeam ? AwayTeam : HomeTeam;
        }

        /// <summary>
        /// The list includes subs, since AllPlayers holds every selected player.
        /// </summary>
        public List<MatchPlayer> GetAllPlayers()
        {
            List<MatchPlayer> players = new List<MatchPlayer>();
            players.AddRange(HomeTeam.AllPlayers.Values);
            players.AddRange(AwayTeam.AllPlayers.Values);
            return players;
        }
    }
}
