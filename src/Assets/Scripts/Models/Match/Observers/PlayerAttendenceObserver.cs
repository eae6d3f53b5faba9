/*
 * Moves the user team's players to and from the match at times set on each player. SetUp picks the
 * home team when it is the user's team and the away team otherwise, and keeps a fixed list of that
 * squad. Each tick converts every player's arrival and leave percentages into match seconds and
 * schedules an arrival or departure event once that second is reached.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match.Events;
using UnityEngine;

namespace Assets.Scripts.Models.Match.Observers
{
    /// <summary>
    /// Simulates Players arriving and leaving matches at random if their attendence attribute is low.
    /// </summary>
    public class PlayerAttendenceObserver : MatchObserver
    {
        private List<MatchPlayer> userPlayers;
        private MatchTeam userTeam;

        public PlayerAttendenceObserver() {
        }

        public override void SetUp(IMatch match)
        {
            base.SetUp(match);

            this.userTeam = match.HomeTeam.Team.IsUserTeam ? match.HomeTeam : match.AwayTeam;
            this.userPlayers = userTeam.AllPlayers.Values.ToList();
        }

        public override void HandleMatchTick(int currentMatchTime)
        {
            CheckPlayerAttendence(currentMatchTime);
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            return;
        }

        public override void HandleMatchEnd()
        {
            //do nothing
        }

        private void CheckPlayerAttendence(int currentMatchTime)
        { 
            foreach(var player in userPlayers)
            {
                MatchEvent evt = null;
                // Config.Length is integral, so it is divided by 100 first. For example, a
                // 5400-second match with ArrivalTime 20 gives 54 * 20 = 1080 seconds; a value of 0
                // means no arrival or leave time.
                float arrivalTimeSeconds = (match.Config.Length / 100) * player.ArrivalTime;
                float leaveTimeSeconds = (match.Config.Length / 100) * player.LeaveTime;

                if (!player.IsAtMatch && arrivalTimeSeconds > 0)
                {
                    if (arrivalTimeSeconds <= currentMatchTime)
                    {
                        var args = new PlayerAttendenceEventArgs()
                        {
                            Callback = (e) => { e.PrimaryPlayer.ArriveAtMatch(); }
                        };

                        evt = new MatchEvent(MatchEvents.PLAYER_ARRIVAL, player, args: args);
                    }
                }
                else if (player.IsAtMatch && leaveTimeSeconds > 0 && leaveTimeSeconds <= currentMatchTime)
                {
                    string reason = player.Player.FirstName + " has had to leave the match early!";
                    // A leaving player is marked gone straight away and again by the callback, and
                    // the reason text built from the first name travels in the args.
                    player.LeaveMatch();
                    var args = new PlayerAttendenceEventArgs()
                    {
                        Reason = reason,
                        Callback = (e) => { e.PrimaryPlayer.LeaveMatch(); }
                    };

                    evt = new MatchEvent(MatchEvents.PLAYER_LEFT_MATCH, player, args: args);
                }

                if (evt != null)
                {
                    match.ScheduleEvent(evt, match.MatchSecondsPassed);
                }
            }
        }
    }

    public class PlayerAttendenceEventArgs : CallbackEventArgs {
        public string Reason { get; set; }
    }
}
