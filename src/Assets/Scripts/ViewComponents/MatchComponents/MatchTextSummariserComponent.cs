/*
 * Runs the match commentary: a set of summarisers watches the main match, and this component
 * decides when their Summary objects appear. It forwards every tick and event to them, and after a
 * random number of ticks it asks them in shuffled order for a summary; they can also push
 * summaries on their own through OnSummaryCreated. Text goes to the main label and the sub-summary
 * labels, and parts split on '|' are revealed one at a time with delays that freeze the match.
 * Goals trigger panel animations, and banter goes to a separate ticker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.ViewComponents.MatchComponents.Summarisers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class MatchTextSummariserComponent : MatchViewComponent
    {
      
       
        /// <summary>
        /// Base seconds between the parts of a multi-part summary, before delayModifier and the
        /// speed scaling in MatchSpeedComponent.Delay are applied.
        /// </summary>
        private const float DRAMA_DELAY = 2f;

        private const int MIN_SUMMARY_INTERVAL = 60;
        private const int MAX_SUMMARY_INTERVAL = 120;
        private const int SUMMARY_DISPLAY_DURATION_MATCH_TICKS = 90;

        /// <summary>
        /// Ticks left during which the current text cannot be replaced by an unimportant pushed
        /// summary.
        /// </summary>
        private int displayTicksRemaining;
        /// <summary>
        /// Ticks to wait between summary requests; ResetSummaryInterval draws a new value.
        /// </summary>
        private int nextSummaryRequest;
        private int ticksSinceLastText;
        private List<ISummariser> summarisers;
        private CooldownTracker cooldowns;

        [SerializeField]
        private MatchSpeedComponent speed;
        [SerializeField]
        private GameObject Panel;
        [SerializeField]
        private Text Text;

        [SerializeField]
        private Text[] banters;

        [SerializeField]
        private Image[] banterIcons;

        [SerializeField]
        private GameObject[] banterContainers;

        [SerializeField]
        private Text[] subSummaries;

        [SerializeField]
        private GameObject[] goalPanels;

        /// <summary>
        /// Ticks left before the banter ticker hides; at 0 no countdown is running.
        /// </summary>
        private int banterCounter = 0;

        //This multiplier is provided to make tweaking the delays easy and independent of the actual match speed
        public float delayModifier = 0.5f;

        public override void Init()
        {
            base.Init();
            cooldowns = new CooldownTracker();

            summarisers = new List<ISummariser>();
            summarisers.Add(new MatchBalanceSummariser());
            summarisers.Add(new PlayerPerformanceSummariser());
            summarisers.Add(new PlayerObservationSummariser());
            summarisers.Add(new TeamObserverSummariser());
            summarisers.Add(new ActionAreasSummariser());
            summarisers.Add(new GameStyleSummariser());
            summarisers.Add(new MatchEventSummariser());
            summarisers.Add(new BanterSummariser());
            // Each summariser is given MainMatch, so SetMatches must have run before Init.
            summarisers.ForEach(s =>
            {
                s.Init(MainMatch);
                s.OnSummaryCreated += HandleSummaryCreated;
            });

            ResetSummaryInterval();
        }

        private void HandleSummaryCreated(Summary summary, bool important)
        {
            // A goal summary is never shown as text: it animates every goal panel in the scoring
            // team's colours, hides the text panel and pauses the clock for 2.5 s, scaled by match
            // speed.
            if (summary.Type == SummaryType.GoalSummary)
            {
                var goalingTeam = summary.Event.PrimaryPlayer.Team.Team;
                var color1 = goalingTeam.PrimaryColor;
                var color2 = goalingTeam.SecondaryColor;
                foreach (var goalPanel in goalPanels)
                {
                    GoalAnimationController.Animate(goalPanel, color1, color2);
                }
                UpdateSubSummaries(string.Empty, Color.white);
                Panel.SetActive(false);
                // With display ticks at 0 the check below passes, so a goal still resets the
                // summary interval even though it publishes no text.
                displayTicksRemaining = 0;
                speed.Delay(2.5f);
            }

            if (summary.Type == SummaryType.BanterSummary)
            {
                //Update ticker
                UpdateBanter(summary.Text, summary.Event.PrimaryPlayer.Team.TeamColor);
                // Banter never touches the main panel or the summary interval.
                return;
            }

                // A pushed summary replaces the panel only when it is marked important or when the
                // previous text's display time has run out.
                if (important || displayTicksRemaining <= 0)
                {
                    if (summary.Type != SummaryType.GoalSummary)
                    {
                        PublishSummary(summary);
                    }

                    ResetSummaryInterval();
                }            
        }

        public override void HandleMatchTick(int matchTime)
        {
            summarisers.ForEach(s => s.HandleMatchTick());

            ticksSinceLastText++;
            if (displayTicksRemaining > 0)
                displayTicksRemaining--;

            if (banterCounter > 0)
            {
                banterCounter--;
                if (banterCounter == 0)
                {

                    foreach (var banterContainer in banterContainers)
                    {
                        banterContainer.SetActive(false);
                    }
                }
            }

            Summary nextSummary = null;
            // ticksSinceLastText is reset even when no summariser answers, so the next attempt
            // waits another full interval with the same target.
            if (ticksSinceLastText >= nextSummaryRequest)
            {
                // Find the first summariser that's ready and produces a summary
                Debug.Log("Trying to find summary");
                ticksSinceLastText = 0;
                // Shuffling means no summariser is favoured by its place in the list.
                foreach (var summariser in summarisers.Shuffle())
                {

                    if (cooldowns.IsOnCooldown(summariser))
                    {
                        continue;
                    }

                    if (summariser.CanSummarise())
                    {
                        nextSummary = summariser.RequestSummary();
                    }
                    if (nextSummary != null)
                        break;
                }
            }

            if (nextSummary != null)
            {
                PublishSummary(nextSummary);
                ResetSummaryInterval();
            }
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            summarisers.ForEach(s => s.HandleMatchEvent(evt));
        }

        private void PublishSummary(Summary summary)
        {
            Debug.Log("Summary: " + summary.Text + " (" + summary.Type + ")");

            Panel.SetActive(true);

            // For example, "A|B|C" shows "A" here and then passes control to NextLine, which steps
            // through all three parts.
            var splits = summary.Text.Split('|');
            var len = splits.Length;
            this.Text.text = splits.FirstOrDefault() ?? string.Empty;
            this.Text.color = summary.Color;
            UpdateSubSummaries(splits.FirstOrDefault() ?? string.Empty, summary.Color);

            foreach (var goalPanel in goalPanels)
            {
                goalPanel.SetActive(false);
            }


            // A multi-part summary ignores summary.Delay and leaves displayTicksRemaining
            // unchanged. A single-part summary with a Delay freezes the clock for Delay × 0.5
            // before speed scaling; one without a Delay stays on screen, safe from unimportant
            // pushes, for 90 ticks.
            if (len > 1)
                NextLine(len, summary);
            else if (summary.Delay > 0)
            {
                speed.Delay(summary.Delay * delayModifier);
            }
            else
                displayTicksRemaining = SUMMARY_DISPLAY_DURATION_MATCH_TICKS;
        }

        private void UpdateSubSummaries(string text, Color color)
        {
            foreach (var subSummary in subSummaries)
            {
                subSummary.text = text;
                subSummary.color = color;
            }
        }

        private void UpdateBanter(string text, Color color)
        {
            foreach (var banterContainer in banterContainers)
            {
                banterContainer.SetActive(true);
            }
            // The ticker stays visible for 270 match ticks, counted down in HandleMatchTick.
            banterCounter = 270;

            foreach (var banter in banters)
            {
                banter.text = text;
            }

            foreach (var banterIcon in banterIcons)
            {
                banterIcon.color = color;

                // The setter writes one value to x, y and z, so the icon scales evenly; the two
                // calls target 1.5 and 1.0, with last arguments of 0f and 0.5f.
                Lerper.Lerp(banterIcon.transform, 1.5f,
                    () => banterIcon.transform.localScale.x,
                    (t) =>
                    {
                        var newScale = banterIcon.transform.localScale;
                        newScale.x = newScale.y = newScale.z = t;
                        banterIcon.transform.localScale = newScale;
                    }, false, 0f);

                Lerper.Lerp(banterIcon.transform, 1.0f,
                    () => banterIcon.transform.localScale.x,
                    (t) =>
                    {
                        var newScale = banterIcon.transform.localScale;
                        newScale.x = newScale.y = newScale.z = t;
                        banterIcon.transform.localScale = newScale;
                    }, false, .5f);
            }
        }

        private void NextLine(int linesRemaining, Summary summary)
        {
            var splits = summary.Text.Split('|');
            if (linesRemaining > 0)
            {
                // Parts are counted from the end: with 3 parts, linesRemaining values of 3, 2 and
                // 1 select indexes 0, 1 and 2, and 0 stops. The first part is written again here
                // even though PublishSummary already showed it.
                var text = splits[splits.Length - linesRemaining];
                this.Text.text = text;
                this.Text.color = summary.Color;
                UpdateSubSummaries(text, summary.Color);
                
                // Each step waits in a Delay whose callback shows the next part, so the match
                // stays frozen until the last part's delay ends; at Normal speed each wait is 2 ×
                // 0.5 = 1 s.
                speed.Delay(DRAMA_DELAY * delayModifier, () =>
                        {
                            linesRemaining--;
                            NextLine(linesRemaining, summary);
                        });
            }
        }

        private void ResetSummaryInterval()
        {
            // Range with int arguments excludes the maximum, so the interval is 60 to 119 ticks.
            nextSummaryRequest = UnityEngine.Random.Range(MIN_SUMMARY_INTERVAL, MAX_SUMMARY_INTERVAL);
            ticksSinceLastText = 0;
        }
    }
}
