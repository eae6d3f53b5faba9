/*
 * Startup entry point that Unity calls automatically when the game loads. It initialises the
 * back-button controller, advert handling, audio, content and team generation, the Facebook
 * controller and purchasing, then constructs App. The IAP controller is kept in a static field so
 * other code can reach it.
 */
using Assets.Scripts.Audio;
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database;
using Assets.Scripts.Events.Handlers;
using Assets.Scripts.Flows;
using Assets.Scripts.Helpers;
using Assets.Scripts.IAP;
using UnityEngine;

namespace Assets.Scripts
{
    public static class Main
    {
        public static IAPController iapController;

        [RuntimeInitializeOnLoadMethod]
        static void Init()
        {
            GenericSingleton<BackButtonController>.Instance.Init();
            AdvertEventHandler.Init();  
            CreateAudio();
            GenericSingleton<ContentGenerator>.Instance.Open();
            TeamGenerator.Init();
            GenericSingleton<FacebookController>.Instance.Init();

            // Constructing the controller starts store initialisation straight away.
            iapController = new IAPController();

            new App();
        }

        private static void CreateAudio()
        {
            // The saved sound state defaults to 1 and is used directly as the volume of both
            // channels, so a stored 0 silences them.
            int soundState = PlayerPrefs.GetInt(Config.GameConstants.SOUND_STATE_KEY, 1);

            var BGAudioChannel = new AudioChannelElement("BG", true);
            BGAudioChannel.volume = soundState;

            var SFXAudioChannel = new AudioChannelElement("SFX", false);
            SFXAudioChannel.volume = soundState;

            new SoundController(new[]
            {
                BGAudioChannel, SFXAudioChannel
            });
        }
    }
}
