/*
 * Keeps this object's AudioSource mute state matched to the stored sound setting. On Start and on
 * every GameEvents.OnSoundStateChanged it reads the setting, mutes on 0 and mirrors the result
 * into Muted.
 */
using UnityEngine;
using Assets.Scripts.Events;

namespace Assets.Scripts.ViewComponents.Common
{
    [RequireComponent(typeof(AudioSource))]
    public class MuteChecker: MonoBehaviour
    {
        public bool Muted{ get; private set; }

        private AudioSource source;

        private void Start()
        {
            source = GetComponent<AudioSource>();
            UpdateMuteState();

            GameEvents.OnSoundStateChanged += UpdateMuteState;
        }

        private void UpdateMuteState()
        {
            // The default of 1 means sound stays on when the setting has never been saved.
            int state = PlayerPrefs.GetInt(Config.GameConstants.SOUND_STATE_KEY, 1);
            source.mute = state == 0;
            Muted = source.mute;
        }

        private void OnDestroy()
        {
            GameEvents.OnSoundStateChanged -= UpdateMuteState;
        }
    }
}
