/*
 * Plays match sound: a one-shot clip for each known match event type, a random trigger clip at a
 * fixed tick rate, and a match audio track that starts at kick-off and follows the pause state.
 * Init turns the inspector's named clip arrays into a lookup and subscribes to speed changes, so
 * it must run before events arrive.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.ViewComponents.Common;
using UnityEngine;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    [Serializable]
    public class MatchSFX
    {
        public string name;
        public AudioClip[] clips;
    }

	public class MatchSoundController : MatchViewComponent
	{
        private const int MAX_TRIGGER_TIME = 100;

        [SerializeField]
        private AudioSource source;
        [SerializeField]
        private MatchSpeedComponent speedButton;
        [SerializeField]
        private AudioSource matchAudio;
        [SerializeField]
        private MuteChecker muteChecker;
		public Dictionary<string, AudioClip[]> clips;
        public AudioClip[] triggers;
        [SerializeField]
        private MatchSFX[] soundEffects;

        private int ticksSinceLastTrigger; 

        public override void Init()
        {
            clips = new Dictionary<string, AudioClip[]>();
            
            // The counter runs down rather than up: it starts at 100, ticks 1 to 100 bring it to
            // 0, and tick 101 plays a trigger and resets it, so a trigger plays every 101 ticks.
            ticksSinceLastTrigger = MAX_TRIGGER_TIME;

            foreach (var sfx in soundEffects)
            {
                // Dictionary.Add throws on a repeated key, so each MatchSFX name must be unique.
                clips.Add(sfx.name, sfx.clips);
            }

            speedButton.OnPauseStateChanged += HandlePauseStateChange;
            // Starts muted; HandlePauseStateChange unmutes it once the speed leaves Stop, unless
            // the mute checker reports muted.
            matchAudio.mute = true;
        }

        public override void HandleMatchEvent (MatchEvent evt)
		{

			if(clips.ContainsKey(evt.EventType))
			{
				source.PlayOneShot(clips[evt.EventType].Random());
			}

			if(evt.EventType == "match_start")
			{
				matchAudio.Play();
			}
		}

        public override void HandleMatchTick(int time)
        {
            if (ticksSinceLastTrigger <= 0)
            {
                ticksSinceLastTrigger = MAX_TRIGGER_TIME;
                source.PlayOneShot(triggers.Random());
            }
            else
            {
                ticksSinceLastTrigger--;
            }
        }

        void HandlePauseStateChange(bool paused)
        {
            if (!muteChecker.Muted)
            {
                matchAudio.mute = paused;
            }
        }

        
	}
}
