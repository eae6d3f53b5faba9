/*
 * Unity references to the main menu's six navigation buttons, as assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class MainMenuView : BaseView
    {
        public Button calender;
        public Button teamManagement;
        public Button notifcations;
        public Button league;
        public Button settings;
        public Button premium;
    }
}
