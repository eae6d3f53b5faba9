/*
 * Wires the settings screen's buttons: close, a restart that asks for confirmation in a popup
 * before raising the restart event, a sound toggle and a website link. Sound state is a 0/1
 * integer read from PlayerPrefs when the controller is built, defaulting to 1 (on). Each click
 * flips it, saves it, sends it to both the BG and SFX audio channels, updates the icon and raises
 * a sound-changed event.
 */
using UnityEngine;
using Assets.Scripts.Audio;
using Assets.Scripts.Events;

namespace Assets.Scripts.Views {
    public class SettingsViewController : BaseViewController<SettingsView> {

        private const string WEBSITE_URL = "http://game-studio.example";

        private PopupViewController popup;
        /// <summary>
        /// 1 shows the on sprite; any other stored value shows the off sprite.
        /// </summary>
        private int soundState;

        public SettingsViewController() {
            View.close.onClick.AddListener(Close);
            View.restart.onClick.AddListener(HandleRestartGameClicked);

            this.soundState = PlayerPrefs.GetInt(Config.GameConstants.SOUND_STATE_KEY, 1);
            View.soundImage.sprite = soundState == 1 ? View.soundOn : View.soundOff;
            View.sound.onClick.AddListener(HandleSoundClicked);

            View.website.onClick.AddListener(HandleWebsiteClicked);
        }

        protected override string ViewResourcePath { get { return "SettingsView"; } }

        private void HandleRestartGameClicked() {
            popup = new PopupViewController("Delete Save", "Are you sure you wish to delete your save game?", "Confirm", HandleConfrimDelete);
            popup.ActivateCancel("Cancel", popup.Close);
        }

        private void HandleSoundClicked() {
            // Any value other than 0 becomes 0, so an unexpected stored value still turns into a
            // valid state after one click.
            this.soundState = soundState == 0 ? 1 : 0;
            PlayerPrefs.SetInt(Config.GameConstants.SOUND_STATE_KEY, soundState);

            // Volume takes the state itself, so each channel goes to full volume 1 or to silence
            // 0.
            AudioEventList.ChangeAudioSettings.Dispatch(new SoundSettingsParameters { channel = "BG", volume = soundState, enableAudio = soundState == 1 });
            AudioEventList.ChangeAudioSettings.Dispatch(new SoundSettingsParameters { channel = "SFX", volume = soundState, enableAudio = soundState == 1 });

            View.soundImage.sprite = soundState == 1 ? View.soundOn : View.soundOff;

            GameEvents.OnSoundStateChanged.Invoke();
        }

        private void HandleWebsiteClicked() {
            Application.OpenURL(WEBSITE_URL);
        }

        /// <summary>
        /// The popup was stored before any click could reach this callback, so it is set here.
        /// </summary>
        private void HandleConfrimDelete() {
            popup.Close();
            GameEvents.RestartGame();
        }
    }
}
