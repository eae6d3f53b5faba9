/*
 * Acts as the computer manager for one team. The constructor binds the team and style and hooks
 * every squad player's red card so a sent-off player is taken off; SetUp must still run before
 * ticks, which read the match. Each tick scans the on-field players in order and schedules at most
 * one substitution, either for an injured player at once or for a tired one once enough ticks have
 * passed. Players not replaced get a banter check. A substitution travels as a scheduled "sub"
 * event whose callback performs the swap.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Models.Suggesters;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Models.Match.Observers
{
    public class OpponentObserver : MatchObserver
    {
        /// <summary>
        /// Time in seconds after which a sub may occur.
        /// </summary>
        private const float TIME_BETWEEN_SUBS = 300;

        private MatchTeam matchTeam;
        private float currentSubTime;
        private OpponentManagerStyle managerStyle;
        private FormationSuggestion formationSuggestor;

        public OpponentObserver(MatchTeam team, OpponentManagerStyle style) {
            matchTeam = team;
            managerStyle = style;

            formationSuggestor = new FormationSuggestion(matchTeam, style.PrefferedFormationStyle);

            foreach(var player in matchTeam.AllPlayers) {
                player.Value.OnRedCardReceived += HandlePlayerSentOff;
            }
        }

        public override void HandleMatchEnd()
        { }
        public override void HandleMatchEvent(MatchEvent evt)
        {
        }

        public override void HandleMatchTick(int currentMatchTime)
        {
            currentSubTime += 1f;

            // Breaking after a scheduled sub limits each tick to one sub and skips the banter
            // check for the remaining players that tick.
            foreach (var player in matchTeam.PlayersOnField)
            {
                if (CheckForInjuries(player))
                {
                    ScheduleSub(player);
                    break;
                }

                // An injured player is replaced regardless of the timer. A tired one is replaced
                // only after 300 ticks since the last sub, and only when energy is at or below the
                // style's EnergyMinLimit.
                if (currentSubTime >= TIME_BETWEEN_SUBS && CheckPlayerEnergy(player))
                {
                    ScheduleSub(player);
                    break;
                }

                CheckBanter(player);
            }
        }

        private void CheckFormation()
        {
            var otherTeam = match.HomeTeam == matchTeam ? match.AwayTeam : match.HomeTeam;
            int currentDifference = match.Score[matchTeam] - match.Score[otherTeam];

            if (currentDifference <= -managerStyle.ScoreFormationTrigger)
            {
                formationSuggestor.ApplyStyle(managerStyle.LosingFormationStyle, matchTeam.PlayersOnField, matchTeam);
            }
            else if (currentDifference >= managerStyle.ScoreFormationTrigger)
            {
                formationSuggestor.ApplyStyle(managerStyle.WinningFormationStyle, matchTeam.PlayersOnField, matchTeam);
            }
        }

        private void HandlePlayerSentOff(MatchPlayer player)
        {
            matchTeam.TakeOffPlayer(player);
        }

        private void ScheduleSub(MatchPlayer playerToSub)
        {
            currentSubTime = 0f;
            // Goalkeeping is the default, so any position other than defence, midfield or attack
            // looks for the best goalkeeper among the subs.
            List<string> preferredStats = new List<string> { "Goalkeeping" };

            if (playerToSub.Position == Position.Defence)
            {
                preferredStats = new List<string> { "Tackling" };
            }
            if (playerToSub.Position == Position.Midfield)
            {
                preferredStats = new List<string> { "Passing", "Dribbling" };
            }
            if (playerToSub.Position == Position.Attack)
            {
                preferredStats = new List<string> { "Shooting" };
            }

            // Nothing changes on the pitch here. MakeSub is passed as the event's callback and
            // reads both players back from the event args.
            MatchPlayer comingOn = MatchTeamUtils.GetBestPlayer(matchTeam.Subs.ToArray(), preferredStats.ToArray());
            var subArgs = new SubEventArgs()
            {
                ComingOn = comingOn,
                ComingOff = playerToSub,
                Callback = MakeSub
            };

           SendPassiveEvent(subArgs);
        }
        
        /// <summary>
        /// The outgoing player's position is read first, then that player is taken off, and the
        /// incoming player is set into the same position.
        /// </summary>
        private void MakeSub(MatchEvent evt)
        {
            SubEventArgs args = (SubEventArgs)evt.Args;
            Position positionPlaying = args.ComingOff.Position;
            
            if (match.HomeTeam.Team.IsUserTeam || match.AwayTeam.Team.IsUserTeam)
            { UnityEngine.Debug.Log("Take OFF Player: " + positionPlaying); }

            matchTeam.TakeOffPlayer(args.ComingOff);

            if (match.HomeTeam.Team.IsUserTeam || match.AwayTeam.Team.IsUserTeam)
            { UnityEngine.Debug.Log("Bring on Player: " + positionPlaying); }

            matchTeam.SetPosition(args.ComingOn, positionPlaying);
        }

        private void SendPassiveEvent(SubEventArgs subArgs)
        {
            var evtSub = new MatchEvent(
                "sub",
                primaryPlayer: subArgs.ComingOn,
                args: subArgs);

            // Scheduled at the current match second rather than set as the next event, unlike
            // banter.
            match.ScheduleEvent(evtSub, match.MatchSecondsPassed);
        }

        private bool CheckForInjuries(MatchPlayer player)
        {
            return player.Player.IsInjured;
        }

        private bool CheckPlayerEnergy(MatchPlayer player)
        {
            return player.Player.Energy <= managerStyle.EnergyMinLimit;
        }

        private void CheckBanter(MatchPlayer matchPlayer)
        {
            // A level of 100 or more fires a banter event of the player's currently available type
            // and then applies the banter bonus.
            if (matchPlayer.BanterLevel >= 100)
            {
                FireBanter(matchPlayer.GetCurrentBanterTypeAvailable(), matchPlayer);

                matchPlayer.ApplyBanterBonus();
            }
        }

        private void FireBanter(int banterType, MatchPlayer matchPlayer)
        {
            match.SetNextEvent(new MatchEvent("banter", primaryPlayer: matchPlayer, args: banterType));
        }
    }
}
