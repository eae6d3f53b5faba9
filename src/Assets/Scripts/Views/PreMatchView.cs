/*
 * Holds the pre-match screen's team names, background images, preview panel and next button.
 */
using Assets.Scripts.ViewComponents;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class PreMatchView : BaseView
    {
        public Text homeTeamName;
        public Text awayTeamName;
        public Button nextButton;
        public PreMatchTeamPreview preview;
        public Image homeBg;
        public Image awayBG;
    }
}
