/*
 * Models a squad member: identity, a named stat collection, traits, energy, injuries and
 * suspension. A player is built either from a stored database entity, resolving trait IDs through
 * the content generator, or from creation args with ready-made stats. Both constructors chain to
 * the parameterless one so the trait and injury lists exist. Stat shortcuts read the
 * StatCollection by name, so it must hold all seven named stats. Injuries and suspension count
 * down through ReduceInjuries and ReduceSuspension, and IsEligible and GetStatus read the result.
 */
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Database.SaveGame.Serializers;
using Assets.Scripts.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class Player : IModel
    {
        /// <summary>
        /// Labels returned by GetStatus. Injury is checked first, so a player who is both injured
        /// and suspended reports Injured.
        /// </summary>
        private const string PLAYER_STATUS_INJURED = "Injured";
        private const string PLAYER_STATUS_SUSPENDED = "IsSuspended";

        /// <summary>
        /// Backing field for Energy; the setter keeps it within 0 to 100.
        /// </summary>
        private float realEnergy;
        private List<InjuryModel> injuries;

        public Player()
        {
            Energy = 100;
            MajorTraits = new List<MajorTrait>();
            MinorTraits = new List<MinorTrait>();
            injuries = new List<InjuryModel>();
        }

        /// <summary>
        /// Rebuilds a saved player. Trait IDs arrive as a CSV string and each is matched against
        /// the content generator's trait lists; an ID with no match yields a default entry in the
        /// list. Banter is stored with zero XP.
        /// </summary>
        public Player(PlayerDatabaseEntity entity) : this()
        {
            ID = entity.ID;
            LastName = entity.LastName;
            FirstName = entity.FirstName;
            Nickname = entity.Nickname;
            Occupation = entity.Occupation;
            Age = entity.Age;

            Stats = new StatCollection()
                .AddStat("Shooting", entity.Shooting, entity.ShootingXP)
                .AddStat("Passing", entity.Passing, entity.PassingXP)
                .AddStat("Tackling", entity.Tackling, entity.TacklingXP)
                .AddStat("Dribbling", entity.Dribbling, entity.DribblingXP)
                .AddStat("Goalkeeping", entity.Goalkeeping, entity.GoalkeepingXP)
                .AddStat("Stamina", entity.Stamina, entity.StaminaXP)
                .AddStat("Banter", entity.Banter, 0);

            var majorTraits = GenericSingleton<ContentGenerator>.Instance.GetMajorTraits();
            var minorTraits = GenericSingleton<ContentGenerator>.Instance.GetMinortraits();

            MajorTraits = RandomUtils.FromCSVInt(entity.MajorTraits)
                .Select(id => majorTraits.FirstOrDefault(t => t.ID == id))
                .ToList();

            MinorTraits = RandomUtils.FromCSVInt(entity.MinorTraits)
                .Select(id => minorTraits.FirstOrDefault(t => t.ID == id))
                .ToList();

            // Goes through the clamping setter, so a stored value outside 0 to 100 is pinned to
            // the nearest bound.
            Energy = entity.Energy;
            FaceData = FaceData.FromString(entity.FaceData);
            SuspensionMatchesLeft = entity.SuspensionDaysLeft;
        }

        /// <summary>
        /// Creates a new player. The trait lists are copied, so later changes to the caller's lists
        /// don't reach this player, but stats is kept by reference.
        /// </summary>
        public Player(PlayerCreationArgs args,
                      StatCollection stats,
                      List<MajorTrait> majorTraits,
                      List<MinorTrait> minorTraits) : this()
        {
            Energy = 100;

            FirstName = args.FirstName;
            LastName = args.LastName;
            Nickname = args.Nickname;
            Age = args.Age;
            Occupation = args.Occupation;
            FaceData = args.FaceData;
            Stats = stats;

            MajorTraits = new List<MajorTrait>(majorTraits);
            MinorTraits = new List<MinorTrait>(minorTraits);
        }

        public int? ID { get; set; }
        public Team Team { get; set; }

        public string LastName { get; private set; }
        public string FirstName { get; private set; }
        public string Nickname { get; set; }
        public string Occupation { get; private set; }
        public int Age { get; private set; }

        /// <summary>
        /// Read-only wrapper over the live list: it shows later additions and removals but cannot
        /// make them.
        /// </summary>
        public ReadOnlyCollection<InjuryModel> Injuries => injuries.AsReadOnly();
        public bool IsInjured => injuries.Count > 0;
        public StatCollection Stats { get; private set; }
        public int Shooting => Stats["Shooting"].GetCurrentValue();
        public int Passing => Stats["Passing"].GetCurrentValue();
        public int Tackling => Stats["Tackling"].GetCurrentValue();
        public int Dribbling => Stats["Dribbling"].GetCurrentValue();
        public int Goalkeeping => Stats["Goalkeeping"].GetCurrentValue();
        public int Stamina => Stats["Stamina"].GetCurrentValue();
        public int Banter => Stats["Banter"].GetCurrentValue();

        public float Energy
        {
            get { return realEnergy; }
            // Setting 130 stores 100, and setting -5 stores 0.
            set { realEnergy = Mathf.Clamp(value, 0, 100); }
        }

        public int OverallRating => Stats.GetOverall();

        public int SuspensionMatchesLeft { get; private set; }
        public bool IsSuspended => SuspensionMatchesLeft > 0;

        // Traits
        public List<MajorTrait> MajorTraits { get; private set; }
        public List<MinorTrait> MinorTraits { get; private set; }

        public FaceData FaceData { get; private set; }

        public void Redesign(PlayerCreationArgs args)
        {
            FirstName = args.FirstName;
            LastName = args.LastName;
            Nickname = args.Nickname;
            FaceData = args.FaceData;
            Age = args.Age;
            Occupation = args.Occupation;
        }

        /// <summary>
        /// Shallow copy: the clone shares the injury list, both trait lists and the stat collection
        /// with this player, so a change made through one shows in the other. ID is left null, and
        /// Energy passes through the clamping setter again.
        /// </summary>
        public Player Clone()
        {
            return new Player()
            {
                Age = Age,
                Energy = Energy,
                FaceData = FaceData,
                FirstName = FirstName,
                injuries = injuries,
                LastName = LastName,
                MajorTraits = MajorTraits,
                MinorTraits = MinorTraits,
                Occupation = Occupation,
                Nickname = Nickname,
                Stats = Stats,
                SuspensionMatchesLeft = SuspensionMatchesLeft,
                Team = Team
            };
        }

        // Status

        public void AddInjury(InjuryModel injury)
        {
            injuries.Add(injury);
        }

        /// <summary>
        /// Counts every injury down by days and drops those that reach zero or below. After a
        /// removal, i steps back so the element that slides into slot i is not skipped. For
        /// example, DaysLeft values of 3 and 10 with days 5 leave one injury at 5.
        /// </summary>
        public void ReduceInjuries(int days)
        {
            for (int i = 0; i < injuries.Count; i++)
            {
                injuries[i].DaysLeft -= days;

                if (injuries[i].DaysLeft <= 0)
                {
                    injuries.RemoveAt(i);
                    i--;
                }
            }
        }

        public void ClearInjuries()
        {
            // DaysLeft is zeroed before the list is cleared, so any other holder of the same
            // InjuryModel objects also sees them as finished.
            injuries.ForEach(i => i.DaysLeft = 0);
            injuries.Clear();
        }

        public void ReduceSuspension()
        {
            // Stops at zero, so calls made after the ban ends never push the count negative.
            if (SuspensionMatchesLeft <= 0) return;

            SuspensionMatchesLeft--;
        }

        public void SuspendPlayer(int matches)
        {
            // Replaces any remaining ban rather than adding to it.
            SuspensionMatchesLeft = matches;
        }

        public void RefillEnergy()
        {
            Energy = 100;
        }

        public bool IsEligible()
        {
            return !IsInjured && !IsSuspended;
        }

        public string GetStatus()
        {
            if (IsInjured) return PLAYER_STATUS_INJURED;
            if (IsSuspended) return PLAYER_STATUS_SUSPENDED;

            return string.Empty;
        }

        public override string ToString()
        {
            // Format is the first name, then the nickname in double quotes, then the last name.
            return FirstName + " \"" + Nickname + "\" " + LastName;
        }

        public int GetStatValue(string statName)
        {
            // Energy is not in the stat collection, so it is handled here and truncated to an int.
            // Any other name goes to the collection indexer, which throws for a name it lacks.
            if (statName == "Energy")
            {
                return (int)Energy;
            }

            return Stats[statName].GetCurrentValue();
        }

        public void UnlockStatGrowth()
        {
            // Lifts the growth cap on every stat; see StatModel.GetCurrentXpCap.
            Stats.UnlockStatGrowth();
        }
    }

    /// <summary>
    /// Identity fields used by the creating constructor and by Redesign.
    /// </summary>
    public class PlayerCreationArgs
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Occupation { get; set; }
        public int Age { get; set; }
        public string Nickname { get; set; }
        public FaceData FaceData { get; set; }
    }
}
