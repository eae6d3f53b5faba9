/*
 * Drives the match clock. Each frame it turns elapsed real time into match ticks at the chosen
 * speed and advances the main match and every other match together. NextSpeed cycles through Stop,
 * Normal and Fast, and each speed change reports through OnPauseStateChanged whether play is
 * stopped. SetPaused halts ticking without changing the display, and Delay freezes ticking for a
 * timed pause, then runs a callback.
 */
using System;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class MatchSpeedComponent : MatchViewComponent
    {
        [SerializeField]
        private int normalSpeed = 60;
        [SerializeField]
        private int fastSpeed = 2;
        [SerializeField]
        private GameObject pauseBlocker;
        [SerializeField]
        private Text pauseBlockerText;
        [SerializeField]
        private Button[] disableDuringDelay;
        [SerializeField]
        private Button manageButton;
        [SerializeField]
        private Text speedText;

        /// <summary>
        /// Real seconds carried between frames that have not yet added up to a whole tick.
        /// </summary>
        private float remainingMatchTickTime;
        public MatchSpeed CurrentSpeed { get; private set; }
        private int currentMatchSpeed;
        private bool paused;
        private bool matchOver;

        public event Action<bool> OnPauseStateChanged;

        /// <summary>
        /// Clearing the carried time makes resumed play start from a fresh interval; unlike
        /// ChangeMatchSpeed, this raises no OnPauseStateChanged.
        /// </summary>
        public void SetPaused(bool value)
        {
            paused = value;
            remainingMatchTickTime = 0f;
        }

        public override void Init()
        {
            speedText.text = "KickOff";
            CurrentSpeed = MatchSpeed.Stop;
            currentMatchSpeed = 0;
        }

        public void ChangeMatchSpeed(MatchSpeed newSpeed)
        {
           if (matchOver) return;

            switch (newSpeed)
            {
                case MatchSpeed.Stop:
                    currentMatchSpeed = 0;
                    speedText.text = "||";
                    pauseBlockerText.text = "Game Paused";
                    pauseBlocker.SetActive(true);
                    break;
                case MatchSpeed.Normal:
                    currentMatchSpeed = normalSpeed;
                    speedText.text = ">";
                    pauseBlocker.SetActive(false);
                    break;
                case MatchSpeed.Fast:
                    currentMatchSpeed = fastSpeed;
                    speedText.text = ">>";
                    pauseBlocker.SetActive(false);
                    break;
            }

            CurrentSpeed = newSpeed;

            if (OnPauseStateChanged != null)
                OnPauseStateChanged(CurrentSpeed == MatchSpeed.Stop);
        }

        public void NextSpeed()
        {
            // Once the match has ended, the speed button acts as the exit and dispatches the
            // end-view signal instead of cycling the speed.
            if (MainMatch.HasMatchEnded || matchOver)
            {
                MatchSimulatorController.EndViewSignal.Dispatch(null);
                return;
            }

            switch (CurrentSpeed)
            {
                case MatchSpeed.Stop:
                    ChangeMatchSpeed(MatchSpeed.Normal);
                    break;
                case MatchSpeed.Normal:
                    ChangeMatchSpeed(MatchSpeed.Fast);
                    break;
                case MatchSpeed.Fast:
                    ChangeMatchSpeed(MatchSpeed.Stop);
                    break;
            }
        }

        public void Update()
        {
            // A running delay comes before everything else: no ticks happen until it runs out,
            // even when not paused.
            if (cinematicDelayEnabled)
            {
                cinematicDelayRemaining -= Time.deltaTime;
                if (cinematicDelayRemaining <= 0f)
                {
                    HandleDelayComplete();
                }
                return;
            }
            if (!paused)
            {
                var rt = remainingMatchTickTime + Time.deltaTime;
                // At speed 0 this is infinity, so the loop below never runs and no tick happens.
                var timePerMatchTick = 1f / currentMatchSpeed;
                var refreshedTime = 0f;
                // Fires one tick for each whole interval that lies strictly inside the accumulated
                // time. For example, at 60 ticks per second with rt = 0.04 s, it runs at 0.0167
                // and 0.0333, ticks twice and leaves about 0.0067 s for the next frame.
                for (var timePassed = timePerMatchTick; timePassed < rt; timePassed += timePerMatchTick)
                {
                    // Checked again on every pass, so a pause or a Stop that takes effect partway
                    // through the loop halts the remaining ticks.
                    if (!paused && CurrentSpeed != MatchSpeed.Stop)
                    {
                        TickMatches();
                        refreshedTime += timePerMatchTick;
                    }
                }
                if (!paused)
                    remainingMatchTickTime = rt - refreshedTime;


                // While stopped, no time is used up, so the carried time is cut by a second once
                // it reaches one second instead of building up.
                if (remainingMatchTickTime >= 1f)
                {
                    remainingMatchTickTime -= 1f;
                }
            }
        }

        public override void HandleMatchEvent(MatchEvent evt)
        {
            if (evt.EventType == "half_time")
            {

                // ChangeMatchSpeed runs first because it writes the "||" and "Game Paused" texts
                // that the next lines replace.
                ChangeMatchSpeed(MatchSpeed.Stop);
                speedText.text = "PLAY";
                pauseBlockerText.text = "Half Time";
            }

            if (evt.EventType == "match_end")
            {
                ChangeMatchSpeed(MatchSpeed.Stop);
                // matchOver is set only after ChangeMatchSpeed(Stop), because setting it first
                // would make that call return early.
                currentMatchSpeed = 0;
                speedText.text = "END";
                pauseBlockerText.text = "Time Lads,\nMatch Ended";
                matchOver = true;

                manageButton.interactable = false;

                TickMatches();
            }
        }

        public override void HandleMatchTick(int matchTime)
        {
        }

        private void TickMatches()
        {
            MainMatch.Tick();

            foreach (var match in OtherMatches)
            {
                match.Tick();
            }
        }

        private Action cinematicDelayCompleteCallback;
        private Boolean cinematicDelayEnabled = false;
        private float cinematicDelayRemaining;
        //Provides the whole-app the opportunity to continue execution after a pause usually only needed after a cinematic event


        public void Delay(float delay, Action callback = null)
        {
            cinematicDelayCompleteCallback = callback;
            cinematicDelayEnabled = true;

            // The delay is halved at any speed except Normal: Delay(2.5f) lasts 2.5 s at Normal
            // and 1.25 s at Fast or Stop. A new call replaces any pending callback and remaining
            // time.
            var delayScale = (CurrentSpeed == MatchSpeed.Normal) ? 1.0f : 0.5f;

            cinematicDelayRemaining = delay * delayScale;

            foreach (var component in disableDuringDelay)
            {
                component.interactable = false;
            }
        }

        private void HandleDelayComplete()
        {

            cinematicDelayEnabled = false;
            foreach (var component in disableDuringDelay)
            {
                component.interactable = true;
            }

            // If the main match has ended, the end view is dispatched and the stored callback is
            // not run.
            if (MainMatch.HasMatchEnded)
            {
                MatchSimulatorController.EndViewSignal.Dispatch(null);
                return;
            }

            if (cinematicDelayCompleteCallback != null)
            {
                //Report the escaped event and set it to null to allow re-use
                var action = cinematicDelayCompleteCallback;
                cinematicDelayCompleteCallback = null;
                action();
            }
        }
	}
}
