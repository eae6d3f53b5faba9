/*
 * Holds the settings screen's buttons and the two sprites for the sound button's image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class SettingsView : BaseView
    {
        public Button close;
        public Button restart;
        public Button sound;
        public Button website;
        public Sprite soundOn;
        public Sprite soundOff;
        public Image soundImage;
    }
}
