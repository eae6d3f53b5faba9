/*
 * Turns each banter match event into a line naming the bantering player and a random on-field
 * player of the other team. It pushes that line at once as an important summary. It never offers
 * summaries on request.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using UnityEngine;

namespace Assets.Scripts.ViewComponents.MatchComponents.Summarisers
{

    public class BanterSummariser : AbstractSummariser
    {

        public override void HandleMatchEvent(MatchEvent evt)
        {
            base.HandleMatchEvent(evt);
            if (evt.EventType == "banter")
            {
                var banterTeam = evt.PrimaryPlayer.Team;
                // The target is whichever side did not banter, found by comparing with the home
                // team.
                var target = match.HomeTeam == banterTeam ? match.AwayTeam : match.HomeTeam;
                var unfortunatePlayer = target.PlayersOnField.Random();
                var banterMaker = evt.PrimaryPlayer.Player.FirstName;
                var unfortunateTarget = unfortunatePlayer.Player.FirstName;
                string text = MatchTextProvider.Instance.GetText("banter", banterMaker, unfortunateTarget);
                Summary s = new Summary
                {
                    Event = evt,
                    Text = text,
                    Type = SummaryType.BanterSummary
                };
                PushSummmary(s, true);
            }

        }

        /// <summary>
        /// Summaries come only from pushed banter events, so the polling path always declines.
        /// </summary>
        public override bool CanSummarise()
        {
            return false;
        }

        public override Summary RequestSummary()
        {
            return null;
        }
    }

}
