/*
 * Wraps a squad Player for one match: team, position, instructions, per-event counters, bookings
 * and red card, attendance, and banter and form levels. The model's drain calls ChangeEnergy every
 * tick, and it writes straight to the underlying Player's Energy. Benchwarmer and Iron Lungs are
 * looked up once at construction. Cards, attendance and injury together decide IsEligible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using UnityEngine;

namespace Assets.Scripts.Models.Match
{
    public class MatchPlayer
    {
        /// <summary>
        /// Cached from trait names at construction, so later trait changes are not picked up.
        /// </summary>
        private bool hasBenchWarmer;
        private bool hasIronLungs;

		public MatchPlayer(Player player, MatchTeam team)
        {
            // Every player starts at Midfield and present at the match; MatchTeam assigns real
            // positions through SetPosition.
            Position = Position.Midfield;
            Player = player;
            Team = team;

            ActiveInstructions = new List<string>();
            MatchRecord = new Dictionary<string, int>();

            AddTrackingStats();

            IsAtMatch = true;

			hasBenchWarmer = Player.MajorTraits.Exists(x => x.Name == "Benchwarmer");
			hasIronLungs = Player.MajorTraits.Exists(x => x.Name == "Iron Lungs");
        }
        public MatchTeam Team { get; private set; }
        public Player Player { get; private set; }
        public Position Position { get; private set; }
        public List<string> ActiveInstructions { get; private set; }
        public Dictionary<string, int> MatchRecord { get; private set; }
        /// <summary>
        /// On the field means held by the team and not in its Subs list.
        /// </summary>
        public bool IsOnField { get { return Team.PlayersOnField.Contains(this); } }
        public bool HighWorkRate { get { return ActiveInstructions.Contains("high-work-rate"); } }
        public bool HasRedCard { get; private set; }
        public int NumberOfBookings { get; private set; }
        public bool IsAtMatch { get; private set; }
        public float ArrivalTime { get; set; }
        public float LeaveTime { get; set; }
        public float BanterLevel { get; set; }
        public float FormLevel { get; set; }

        public event Action<MatchPlayer> OnRedCardReceived;
        public event Action<MatchPlayer> OnArriveToMatch;
        public event Action<MatchPlayer> OnLeftMatch;

        /// <summary>
        /// Matchplayer is eligible to be shown for events, etc. 
        /// </summary>
        public bool IsEligible()
        {
            return !HasRedCard && IsAtMatch && NumberOfBookings < 2 && !Player.IsInjured;
        }

        public void SwitchPosition(Position newPosition)
        {
            Position = newPosition;
        }

        /// <summary>
        /// Marks the player absent until ArriveAtMatch is called.
        /// </summary>
        public void UpdateArrivalTime(float time)
        {
            IsAtMatch = false;
            ArrivalTime = time;
        }

        public void ArriveAtMatch()
        {
            IsAtMatch = true;
            ArrivalTime = 0;
            LeaveTime = 0;
            if (OnArriveToMatch != null) OnArriveToMatch(this);
        }

        public void LeaveMatch()
        {
            IsAtMatch = false;
            if (OnLeftMatch != null) OnLeftMatch(this);
        }

        /// <summary>
        /// Subs gain a random amount up to Stamina times the recharge rate, or 1.5 times that with
        /// Benchwarmer. Others lose between -(100 - Stamina)/100 times the drain rate and -0.1, so
        /// lower stamina allows bigger losses. Example: stamina 80 gives a minimum of -0.2 times
        /// the drain rate.
        /// </summary>
        public void ChangeEnergy(bool involvedInCurrentEvent, bool isSub = false)
        {
            float min = 0;
            float max = 0.1f;

            if (isSub) // Sub - Recover energy
            {
                max = Player.Stamina * GameConstants.ENERGY_RECHARGE_RATE;

                if (hasBenchWarmer) {
                    max *= 1.5f;
                }
            }
            else
            {
                min = -((100 - Player.Stamina) / 100.0f) * GameConstants.ENERGY_DRAIN_RATE;
                max = -0.1f;
            }

            float energyChange = UnityEngine.Random.Range(min, max);

            // The work-rate modifier applies only to losses, and Iron Lungs replaces the usual
            // high-work-rate modifier rather than stacking with it.
            if (energyChange < 0 && HighWorkRate)
            {
                if (hasIronLungs) {
                    energyChange *= GameConstants.IRON_LUNGS_ENERGY_DRAIN_MODIFIER;
                } else {
                    energyChange *= GameConstants.HIGH_WORKRATE_ENERGY_DRAIN_MODIFIER;
                }
            }
            
            // Event Increases Drain
            if (involvedInCurrentEvent && !isSub)
            {
                energyChange *= GameConstants.EVENT_ENERGY_DRAIN_MODIFIER;
            }

            // Goalkeepers' energy changes at half the rate.
            if (Position == Position.Goalkeeper)
            {
                energyChange /= 2;
            }

            Player.Energy += energyChange;
            // Energy is kept within 1..100 after every change.
            Player.Energy = Mathf.Clamp(Player.Energy, 1, 100);
        }

        /// <summary>
        /// The second booking sends the player off, and any booking after that is ignored.
        /// </summary>
        public void BookPlayer()
        {
            if(NumberOfBookings < 2)
            {
                NumberOfBookings++;
                if (NumberOfBookings >= 2)
                {
                    SendPlayerOff();
                }
            }            
        }

        /// <summary>
        /// Runs only once per match, so the suspension and the event are not repeated by later
        /// calls.
        /// </summary>
        public void SendPlayerOff()
        {
            if(!HasRedCard)
            {
                HasRedCard = true;
                Player.SuspendPlayer(2);

                if(OnRedCardReceived != null)
                { 
                    OnRedCardReceived(this); 
                }
            }
        }

        /// <summary>
        /// These keys are the counters MatchTeam.GetOverallStat sums by event type.
        /// </summary>
        private void AddTrackingStats()
        {
            MatchRecord.Add("dribble", 0);
            MatchRecord.Add("tackle", 0);
            MatchRecord.Add("pass", 0);
            MatchRecord.Add("shoot", 0);
            MatchRecord.Add("save", 0);
        }

		/// <summary>
		/// The bonus doubles per banter tier: tiers 1 to 4 give 3, 6, 12 and 24 energy. Example:
		/// banter 60 gives tier 2 and 6 energy. Banter then resets to 0. Energy is not clamped
		/// here.
		/// </summary>
		public void ApplyBanterBonus() { 
			int banterType = GetCurrentBanterTypeAvailable ();
			if (banterType > 0) {
				double energyGained = 3 * Math.Pow (2, banterType - 1);
				Player.Energy += (float)energyGained;

				BanterLevel = 0;
				if (this.Team.Team.TeamStats != null) {
					this.Team.Team.TeamStats.Banter++;
				}
			}
		}

		public int GetCurrentBanterTypeAvailable (){
			// BanterLevel is clamped to 0..100 before dividing, so the tier is 0..4.
			return (int)Math.Floor (Mathf.Clamp (BanterLevel, 0, 100) / 25);
		}
    }
}
