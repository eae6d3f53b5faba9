/*
 * Turns single match events into commentary lines and pushes each one at once. Init maps each
 * event type to a handler, and types without a handler are ignored. Most handlers skip
 * unsuccessful actions, and the pushed bool marks importance. Cards, shots, saves, passes and
 * goals are pushed as important, while tackles, interceptions, dribbles and minor referee calls
 * are not. Text comes from MatchTextProvider, usually through GetText, which fills in the acting
 * player, a random opposing on-field player and both team names. Nothing is offered through the
 * request path.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.ViewComponents.MatchComponents.Summarisers
{
    public class MatchEventSummariser : AbstractSummariser
    {
        /// <summary>
        /// Keyed by the event's type string; Init must run before events arrive, because the table
        /// is created there.
        /// </summary>
        Dictionary<string, Action<MatchEvent>> handlers;

        public override void Init(MatchModel match)
        {
            base.Init(match);
            handlers = new Dictionary<string, Action<MatchEvent>>();
            handlers["shoot"] = HandleShootEvent;
            handlers["save"] = HandleImportantEvent;
            handlers["tackle"] = HandleUnimportantEvent;
            handlers["pass"] = HandlePassEvent;
            handlers["interception"] = HandleUnimportantEvent;
            handlers["dribble"] = HandleUnimportantEvent;
            handlers["goal"] = HandleGoalEvent;
            // All three card types are pushed as important; only referee_misc below is not.
            handlers["red_card"] = (MatchEvent evt) => { HandleRefereeEvent(evt, true); };
            handlers["second_yellow_card"] = (MatchEvent evt) => { HandleRefereeEvent(evt, true); };
            handlers["yellow_card"] = (MatchEvent evt) => { HandleRefereeEvent(evt, true); };
            handlers["referee_misc"] = (MatchEvent evt) => { HandleRefereeEvent(evt, false); };
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            // Unmapped event types, such as banter, produce no summary here.
            if (handlers.ContainsKey(evt.EventType))
            {
                handlers[evt.EventType](evt);
            }
        }

        private void HandleRefereeEvent(MatchEvent evt, bool important)
        {

            // Card events use their type in the key. referee_misc instead appends the event's
            // Args, converted to a string, to pick the text.
            string key = "match_event_" + evt.EventType;
            if (evt.EventType == "referee_misc")
            {
                key = "match_event_referee_" + evt.Args;
            }

            string text = GetText(key, evt);
            Summary s = new Summary
            {
                Event = evt,
                Text = text,
                Color = UnityEngine.Color.white,
                Type = SummaryType.MatchEventSummary
            };
            PushSummmary(s, important);

        }

        private void HandleGoalEvent(MatchEvent evt)
        {
            var args = (ProcessableMatchEventArgs)evt.Args;
            // Fixed text with a 3-second delay; no colour is set, unlike the team-coloured shot
            // line.
            Summary s = new Summary
            {
                Event = evt,
                Delay = 3f,
                Text = "GOAL!!!",
                Type = SummaryType.GoalSummary
            };
            PushSummmary(s, true);
        }

        private void HandleShootEvent(MatchEvent evt)
        {

            var args = (ProcessableMatchEventArgs)evt.Args;
            // Success decides on target or off target, and both are pushed. This handler casts
            // Args directly, so shot events are expected to carry ProcessableMatchEventArgs.
            string key = args.Success ? "match_event_shot_on_target" : "match_event_shot_off_target";
            var text = GetText(key, evt);

            Summary s = new Summary
            {
                Event = evt,
                Delay = 3f,
                Text = text,
                Color = evt.PrimaryPlayer.Team.TeamColor,
                Type = SummaryType.MatchEventSummary
            };
            PushSummmary(s, true);

        }

        private void HandlePassEvent(MatchEvent evt)
        {

            string key = "match_event_" + evt.EventType;
            var evtArgs = evt.Args;

            // Args of another type count as success.
            bool isSuccess = true;
            if (evtArgs is ProcessableMatchEventArgs)
            {
                isSuccess = ((ProcessableMatchEventArgs)evtArgs).Success;
            }

            if (isSuccess)
            {
                var eventOwner = evt.PrimaryPlayer;
                string passerName = eventOwner.Player.FirstName;
                // The receiver is a random team-mate on the field other than the passer. The
                // receiver is not taken from the event.
                var passedTo = eventOwner.Team.PlayersOnField.Where(x => x != eventOwner).Random();
                string passedToName = passedTo.Player.FirstName;

                string text = MatchTextProvider.Instance.GetText(key, passerName, passedToName);
                Summary s = new Summary
                {
                    Event = evt,
                    Text = text,
                    Color = evt.PrimaryPlayer.Team.TeamColor,
                    Type = SummaryType.MatchEventSummary
                };
                // Failed passes push nothing.
                PushSummmary(s, true);
            }
        }

        /// <summary>
        /// Used for saves: pushed as important, and only when successful.
        /// </summary>
        private void HandleImportantEvent(MatchEvent evt)
        {

            string key = "match_event_" + evt.EventType;
            var evtArgs = evt.Args;

            bool isSuccess = true;
            if (evtArgs is ProcessableMatchEventArgs)
            {
                isSuccess = ((ProcessableMatchEventArgs)evtArgs).Success;
            }

            if (isSuccess)
            {
                string text = GetText(key, evt);
                Summary s = new Summary
                {
                    Event = evt,
                    Text = text,
                    Color = evt.PrimaryPlayer.Team.TeamColor,
                    Type = SummaryType.MatchEventSummary
                };
                PushSummmary(s, true);
            }
        }

        /// <summary>
        /// Used for tackles, interceptions and dribbles: pushed as not important, and only when
        /// successful.
        /// </summary>
        private void HandleUnimportantEvent(MatchEvent evt)
        {

            string key = "match_event_" + evt.EventType;

            bool isSuccess = true;
            var evtArgs = evt.Args;
            if (evtArgs is ProcessableMatchEventArgs)
            {
                isSuccess = ((ProcessableMatchEventArgs)evtArgs).Success;
            }

            // The text is built before the success check, so it is also built, and a random
            // opponent drawn, for failed actions that are then dropped.
            string text = GetText(key, evt);

            if (isSuccess)
            {
                Summary s = new Summary
                {
                    Event = evt,
                    Text = text,
                    Color = evt.PrimaryPlayer.Team.TeamColor,
                    Type = SummaryType.MatchEventSummary
                };
                PushSummmary(s, false);
            }

        }

        /// <summary>
        /// Everything here is pushed from events, so the polling path always declines.
        /// </summary>
        public override bool CanSummarise()
        {
            return false;
        }

        public override Summary RequestSummary()
        {
            return null;
        }

        private string GetText(string id, MatchEvent evt)
        {

            // Gives each text template the acting player's first name, then a random opposing
            // on-field player's first name, then the acting team's name, then the other team's
            // name, in that order.
            var eventOwner = evt.PrimaryPlayer;
            var eventOwnerTeam = eventOwner.Team;
            // The other team is whichever of home or away is not the event player's team.
            var otherTeam = match.HomeTeam == eventOwnerTeam ? match.AwayTeam : match.HomeTeam;

            string name = eventOwner.Player.FirstName;
            string ownTeamName = eventOwner.Team.Team.Name;
            string otherTeamName = otherTeam.Team.Name;

            var otherPlayer = otherTeam.PlayersOnField.Random();
            string otherPlayerName = otherPlayer.Player.FirstName;

            return MatchTextProvider.Instance.GetText(id, name, otherPlayerName, ownTeamName, otherTeamName);

        }

    }
}
