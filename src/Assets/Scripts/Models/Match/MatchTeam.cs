/*
 * Holds one side's match state. Every selected player is wrapped as a MatchPlayer and sits either
 * in a per-position list or in Subs, alongside clamped momentum, banter and match points.
 * SetPosition and TakeOffPlayer move players between the position lists and the bench and raise
 * OnTeamUpdated. GetAvailablePlayersForEventInPosition picks the candidates that the match model
 * draws event players from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Models.Match
{
    public class MatchTeam
    {
		public const int MAX_MOMENTUM = 100;
		public const float MAX_BANTER = 100;
		public const int MAX_MATCH_POINTS = 5;

        public MatchTeam(Team team, IList<Player> selectedPlayers, Color color = default(Color))
        {
            Team = team;
            MatchRecord = new Dictionary<string, int>();

            PlayersByPosition = new Dictionary<Position, List<MatchPlayer>>();
            AllPlayers = new Dictionary<Player, MatchPlayer>();
            Subs = new List<MatchPlayer>();

            // Every Position value gets a list, so lookups by position never miss a key.
            foreach (Position phase in Enum.GetValues(typeof(Position)))
            {
                PlayersByPosition.Add(phase, new List<MatchPlayer>());
            }

            // All selected players start on the bench; nobody is on the field until SetPosition is
            // called.
            foreach (Player p in selectedPlayers)
            {
                MatchPlayer player = new MatchPlayer(p, this);
                AllPlayers.Add(p, player);
                Subs.Add(player);
            }

            TeamColor = color;
        }

        public Dictionary<string, int> MatchRecord { get; private set; }
		public Team Team { get; private set; }
        public Dictionary<Position, List<MatchPlayer>> PlayersByPosition { get; private set; }
        public Dictionary<Player, MatchPlayer> AllPlayers { get; private set; }
        public List<MatchPlayer> Subs { get; private set; }

        /// <summary>
        /// Worked out fresh on each access from AllPlayers minus Subs, so it always reflects the
        /// latest moves.
        /// </summary>
        public List<MatchPlayer> PlayersOnField { get { return AllPlayers.Values.Where(p => !Subs.Contains(p)).ToList(); } }
        public List<MatchPlayer> OutfieldPlayers { get { return PlayersOnField.Where(p => p.Position != Position.Goalkeeper).ToList(); } }
        public Color TeamColor;
        public event Action<MatchTeam> OnTeamUpdated;

		private int momentum;
		/// <summary>
		/// Momentum is kept within 0..100; the event processor turns it into a stat bonus of up to
		/// 10.
		/// </summary>
		public int Momentum{ 
			get { 
				return momentum; 
			} 
			set { 
				momentum = Mathf.Clamp (value, 0, MAX_MOMENTUM); 
			} 
		}

		private float currentBanter;
		public float CurrentBanter{ 
			get { 
				return currentBanter; 
			} 
			set { 
				currentBanter = Mathf.Clamp (value, 0, MAX_BANTER); 
			} 
		}

		private int matchPoints;
		public int MatchPoints{ 
			get { 
				return matchPoints; 
			} 
			set { 
				matchPoints = Mathf.Clamp (value, 0, MAX_MATCH_POINTS); 
			} 
		}

        /// <summary>
        /// Sums the per-player counters for the event type across every player, subs included; an
        /// unknown type gives 0.
        /// </summary>
        public int GetOverallStat(string eventType) 
        {
            int stat = 0;
            foreach(KeyValuePair<Player, MatchPlayer> player in AllPlayers) {
                if(player.Value.MatchRecord.ContainsKey(eventType))
                {
                    stat += player.Value.MatchRecord[eventType];
                }
            }
            return stat;
        }

        public void SubAllPlayers()
        {
            foreach (MatchPlayer player in AllPlayers.Values)
            {
                TakeOffPlayer(player);
            }
        }

        /// <summary>
        /// IsOnField is checked before the player leaves Subs, so a bench player's stale Position
        /// list is left untouched while a fielded player is moved out of the old list.
        /// </summary>
        public void SetPosition(MatchPlayer player, Position position) 
        {
            List<MatchPlayer> positionSet = PlayersByPosition[position];
            
            if(player.IsOnField)
            {
                PlayersByPosition[player.Position].Remove(player);
            }
            
            if (!positionSet.Contains(player))
            {
                player.SwitchPosition(position);
                positionSet.Add(player);
            }
            
            if (Subs.Contains(player))
            {
                Subs.Remove(player);
            }

            if (OnTeamUpdated != null) OnTeamUpdated(this);
        }

        /// <summary>
        /// The position list is emptied before the player joins Subs, because IsOnField turns false
        /// afterwards and the removal would be skipped. The player's Position value is kept.
        /// </summary>
        public void TakeOffPlayer(MatchPlayer player)
        {
             if (player.IsOnField)
            {
                PlayersByPosition[player.Position].Remove(player);
            }

            if (!Subs.Contains(player))
            {
                Subs.Add(player);
            }
            
            if (OnTeamUpdated != null) OnTeamUpdated(this);
        }

        /// <summary>
        /// Starts with the players at the position and adds high-work-rate players from the next
        /// and previous positions, leaving out goalkeepers. If nothing is found and the flag is
        /// set, every outfield player is used. A Goalkeeper request returns only the goalkeepers
        /// and can be empty.
        /// </summary>
        public List<MatchPlayer> GetAvailablePlayersForEventInPosition(Position position, bool addAllPlayersIfNoneAreFound = true) 
        {
            List<MatchPlayer> players = new List<MatchPlayer>();

            Action<Position> addHighWorkratePlayersIfNotResponsibleForPhase = phase =>
            {
                if (phase != Position.Goalkeeper && phase != position)
                {
                    List<MatchPlayer> playersInPosition = PlayersByPosition[phase];
                    players.AddRange(playersInPosition.Where(p => p.HighWorkRate));
                }
            };

            players.AddRange(PlayersByPosition[position]);

            if (position != Position.Goalkeeper)
            {
                addHighWorkratePlayersIfNotResponsibleForPhase(position.Next());
                addHighWorkratePlayersIfNotResponsibleForPhase(position.Previous());

                if (players.Count == 0 && addAllPlayersIfNoneAreFound)
                {
                    players.AddRange(OutfieldPlayers);
                }
            }

            return players;
        }

        /// <summary>
        /// Writes the team's position lists and subs to the Unity log, one line per player first
        /// name.
        /// </summary>
        public void PrintMatchTeam()
        {
            Debug.Log("################################################################: ");
            Debug.Log("Team: " + Team.Name);

            foreach (Position position in PlayersByPosition.Keys)
            {
                Debug.Log(position.ToString() + "====================================");
                foreach (MatchPlayer player in PlayersByPosition[position])
                {
                    Debug.Log(player.Player.FirstName);
                }
            }

            Debug.Log("Subs ======================");
            foreach (MatchPlayer sub in Subs)
            {
                Debug.Log(sub.Player.FirstName);
            }
        }
    }
}
