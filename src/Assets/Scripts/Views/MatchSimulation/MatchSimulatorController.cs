/*
 * Runs a live match screen for one main match and any number of other matches. Each config becomes
 * a MatchModel. Every match view is given all the models, but only the main match's event and tick
 * callbacks are wired to the views. Ending is driven from outside through the static
 * EndViewSignal, which opens the end-of-match screen. When that screen closes, this screen closes
 * and OnMatchesEnded reports the results.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match;
using System.Linq;
using Assets.Scripts.Events;
using System.Collections.Generic;
using Assets.Scripts.Models.Match.Events;
using System;

namespace Assets.Scripts.Views
{
    public class MatchSimulatorController : BaseViewController<MatchSimulatorView>
    {
        public event Action<MatchModel[]> OnMatchesEnded;

        private MatchModel mainMatch;
        private MatchModel[] otherMatches;

        /// <summary>
        /// Static, so it is shared by every instance of this controller. Any code can fire it to
        /// end the current simulation without holding a reference to it.
        /// </summary>
        public static readonly Signaler<object> EndViewSignal = new Signaler<object>();

        public MatchSimulatorController(MatchConfig config, params MatchConfig[] otherMatchConfigs)
        {
            // AddOnce means End runs for a single firing of the signal after this controller is
            // built, not for every later firing.
            EndViewSignal.AddOnce(End);

            mainMatch = new MatchModel(config);
            otherMatches = otherMatchConfigs.Select(m => new MatchModel(m)).ToArray();

            GenericSingleton<ContentGenerator>.Instance.StartMatchTextSession();

            UnityEngine.Canvas.ForceUpdateCanvases();

            // Each view first receives both the main match and the other matches, and Init runs
            // only after that. Only the main match then forwards its events and ticks to the view.
            foreach (var view in View.MatchViews)
            {
                view.SetMatches(mainMatch, otherMatches);
                view.Init();

                // Main Match
                mainMatch.OnMatchEventOccurred += (MatchEvent evt) => view.HandleMatchEvent(evt);
                mainMatch.OnMatchTickOccurred += view.HandleMatchTick;
            }
        }

        /// <summary>
        /// Opens the end-of-match screen for the main match only. This controller stays open until
        /// that screen's OnClose fires.
        /// </summary>
        private void End()
        {
            var controller = new EndOfMatchController(mainMatch);
            controller.OnClose += () => {
                Close();
                if (OnMatchesEnded != null) {
                    // The array passed on always has the main match first, then the other matches
                    // in their config order. For example, with two other configs it holds three
                    // models.
                    List<MatchModel> allMatches = new List<MatchModel>();
                    allMatches.Add(mainMatch);
                    allMatches.AddRange(otherMatches);
                    OnMatchesEnded(allMatches.ToArray());
                }
            };
        }

        protected override string ViewResourcePath
        {
            get { return "MatchController"; }
        }
    }
}
