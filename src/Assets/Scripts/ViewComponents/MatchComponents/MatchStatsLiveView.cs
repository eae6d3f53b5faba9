/*
 * Keeps a panel of live head-to-head statistics for the main match: possession, shots, shots on
 * target, fouls, yellow cards and red cards. Init colours each MatchStatView with the two team
 * colours, and every match event and tick recomputes all six values from the match model and
 * pushes them to the views. Possession comes from team-level records, while shots, shots on target
 * and fouls are summed over each player's record.
 */
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Models;
using System.Collections.Generic;
using Assets.Scripts.Models.Match;
using UnityEngine;
using System;
using System.Linq;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class MatchStatsLiveView : MatchViewComponent
    {
        [SerializeField]
        private MatchStatView possessionStatView;
        [SerializeField]
        private MatchStatView shotsStatView;
        [SerializeField]
        private MatchStatView onTargetStatView;
        [SerializeField]
        private MatchStatView foulsStatView;
        [SerializeField]
        private MatchStatView yellowCardsStatView;
        [SerializeField]
        private MatchStatView redCardsStatView;

        

        private List<PlayerStatusView> playerStatusViews;
        

        public override void Init()
        {
            var homeColor = MainMatch.HomeTeam.TeamColor;
            var awayColor = MainMatch.AwayTeam.TeamColor;
            
            possessionStatView.Setup(homeColor, awayColor, "%");
            shotsStatView.Setup(homeColor, awayColor);
            onTargetStatView.Setup(homeColor, awayColor);
            foulsStatView.Setup(homeColor, awayColor);
            yellowCardsStatView.Setup(homeColor, awayColor);
            redCardsStatView.Setup(homeColor, awayColor);
            
            RefreshStats();
        }


        public override void HandleMatchEvent(MatchEvent evt)
        {
            

            RefreshStats();
        }

        public override void HandleMatchTick(int matchTime)
        {
            RefreshStats();
        }

        private void RefreshStats()
        {
            var homeTeam = MainMatch.HomeTeam;
            var awayTeam = MainMatch.AwayTeam;

            // Possession is called twice with the teams swapped, giving two percentages that add
            // up to 100; when both records are empty, each side gets 50.
            possessionStatView.SetValues(Possesion(homeTeam, awayTeam), Possesion(awayTeam, homeTeam));
            shotsStatView.SetValues(Shots(homeTeam), Shots(awayTeam));
            onTargetStatView.SetValues(ShotsOnTarget(homeTeam), ShotsOnTarget(awayTeam));
            foulsStatView.SetValues(Fouls(homeTeam), Fouls(awayTeam));
            yellowCardsStatView.SetValues(YellowCards(homeTeam), YellowCards(awayTeam));
            redCardsStatView.SetValues(RedCards(homeTeam), RedCards (awayTeam));
        }

        private float Possesion(MatchTeam teamA, MatchTeam teamB)
        {
            var possesionA = MatchRecord(teamA, "posession");
            var possesionB = MatchRecord(teamB, "posession");
            var total = possesionA + possesionB;
            if (total == 0)
                return 50f;
            // For example, records of 30 and 10 give 75 and 25.
            return (float)possesionA / total * 100f;
        }

        private int Shots(MatchTeam team)
        {
            return team.AllPlayers.Sum(p => MatchRecord(p.Value, "shoot"));
        }

        private int ShotsOnTarget(MatchTeam team)
        {
            return team.AllPlayers.Sum(p => MatchRecord(p.Value, "shots-on-target"));
        }

        private int Fouls(MatchTeam team)
        {
            return team.AllPlayers.Sum(p => MatchRecord(p.Value, "fouls"));
        }

        private int RedCards(MatchTeam team)
        {
            // Each player adds 1 if sent off and 0 otherwise, so this counts dismissed players.
            return team.AllPlayers.Sum(p => Convert.ToInt32 (p.Value.HasRedCard)); 
        }

        private int YellowCards(MatchTeam team)
        {
            // Adds each player's booking count, so a player booked twice adds 2.
            return team.AllPlayers.Sum(p => p.Value.NumberOfBookings);
        }

        /// <summary>
        /// A missing key counts as 0, so a stat nobody has recorded yet shows 0 instead of
        /// throwing.
        /// </summary>
        private int MatchRecord(MatchPlayer player, string key)
        {
            if (player.MatchRecord.ContainsKey(key))
                return player.MatchRecord[key];
            return 0;
        }

        private int MatchRecord(MatchTeam team, string key)
        {
            if (team.MatchRecord.ContainsKey(key))
                return team.MatchRecord[key];
            return 0;
        }
    }
}
