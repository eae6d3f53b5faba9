/*
 * Gives each team a small random number of possible injuries per match. On every match event, it
 * tries to injure a random on-field player of each team that still has one left, with the chance
 * leaning toward tired players. When a player is hurt, it picks a random match injury from the
 * content list and stretches its length by the physio upgrade benefit. It then records the injury
 * in the save data and on the player, and schedules an injury event at the current match second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match.Events;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Models.Match.Observers
{
    public class InjuryObserver : MatchObserver
    {
        private MatchTeam homeTeam;
        private MatchTeam awayTeam;
        private List<Injury> injuries;

        private int INJURY_INCREMENTS = 2;
        private int awayTeamInjuryAllowence;
        private int homeTeamInjuryAllowence;

        public InjuryObserver() {
        }

        public override void SetUp(IMatch match)
        {
            base.SetUp(match);
            homeTeam = match.HomeTeam;
            awayTeam = match.AwayTeam;

            // Unity's integer Random.Range excludes its upper bound, so with INJURY_INCREMENTS at
            // 2 each allowance is 0 or 1.
            awayTeamInjuryAllowence = UnityEngine.Random.Range(0, INJURY_INCREMENTS);
            homeTeamInjuryAllowence = UnityEngine.Random.Range(0, INJURY_INCREMENTS);

            // Only injuries flagged as match injuries can be chosen, and InjuryAttempt picks from
            // this list.
            this.injuries = GenericSingleton<ContentGenerator>.Instance.GetInjuries().Where(x => x.MatchInjury == 1).ToList(); 
        }

        public override void HandleMatchEnd()
        {
        }

        public override void HandleMatchTick(int currentMatchTime)
        {
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            // Every event of any type gives both teams a try, including the injury events this
            // observer schedules. The allowance drops only when a player is actually hurt.
            if(InjuryAttempt(homeTeam, homeTeamInjuryAllowence))
                homeTeamInjuryAllowence--;

            if(InjuryAttempt(awayTeam, awayTeamInjuryAllowence))
                awayTeamInjuryAllowence--;
        }

        private bool InjuryAttempt(MatchTeam team, int injuryAllowence) 
        {
            if(injuryAllowence > 0) {
                //Decide on injury chance
                MatchPlayer player = CollectionRandomizer.Random(team.PlayersOnField);
                
                float playerEnergy = player.Player.Energy;
                float leftOverEnergy = 100f - playerEnergy;
                int injuryTrancheLevel = 100 / INJURY_INCREMENTS;
                
                // The upper bound is the missing energy divided by 50. For example, energy 40
                // gives 60 / 50 = 1.2, so this roll falls in 0 to 1.2 and must reach the 0 to 100
                // roll below. A fully rested player therefore has almost no chance.
                float randomInjuryChance = UnityEngine.Random.Range(0f, leftOverEnergy / injuryTrancheLevel); //Calculated weighting towards lower energy
                float injuryChance = UnityEngine.Random.Range(0f, 100f);

                if(randomInjuryChance >= injuryChance) {
                    //PLAYER HURT

                    SaveGameData data = GenericSingleton<SaveGameData>.Instance;
                    Injury injury = CollectionRandomizer.Random(injuries);
                    UpgradeConfig cfg = UpgradeConfig.Get("physio");
                    float physioUpgradeModifier = UpgradeHelper.GetCurrentLevelBenefit(cfg) / 100f;

                    // The physio benefit is a percentage of the base length. For example, length
                    // 10 with a benefit of 20 gives 10 + 2 = 12 days after rounding, and Math.Max
                    // below keeps at least one day.
                    int injuryLength = (int)Math.Round(injury.Length + (injury.Length * physioUpgradeModifier));

                    InjuryModel playerInjury = new InjuryModel(){ DaysLeft = Math.Max(injuryLength, 1), Name = injury.Name, PlayerID = player.Player.ID };
                    data.Injuries.Add(playerInjury);
                    player.Player.AddInjury(playerInjury);
                    SendEvent(player, playerInjury);

                    if(player.Team.Team.IsUserTeam) {
                        Analytics.CustomEvent("user-match-injury", new Dictionary<string, object>{
                            { "injury-name", injury.Name },
                            { "injury-length", injury.Length  },
                            { "match-time", match.MatchSecondsPassed}});
                    }

                    return true; //used distribution of injuries.
                }
            }
            return false;
        }

        private void SendEvent(MatchPlayer player, InjuryModel injury) {
            Debug.LogWarning("Need to make text to handle injury");
            MatchEvent evt = new MatchEvent("injury", player, args: injury);
            match.ScheduleEvent(evt, match.MatchSecondsPassed);
        }
    }
}
