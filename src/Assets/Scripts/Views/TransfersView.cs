/*
 * Holds the scene references for the recruitment screen. These are the new-advert button, the
 * active advert with its placeholder, the response list container and the prefab for each
 * response, and a details popup with the responding player's name, age, nickname, occupation and
 * overall rating. The popup also has sign and scout buttons with their cost labels and a scout
 * report that shows a best stat.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.ViewComponents;
using Assets.Scripts.ViewComponents.Recruitment;

namespace Assets.Scripts.Views
{
    public class TransfersView : BaseView
    {
        public BuyButton newAdvertButton;
        public Button closeButton;
        public GameObject placeholderAd;
        public GameObject activeAdvert;
        public Text teamNameText;
        public CanvasGroup advertCanvasGroup;
        public Text responsesTextLabel;
        public GameObject noResponsesYet;

        public RecruitmentAdResponseComponent responsePrefab;
        public Transform responseContainer;

        public PlayerPortraitView responsePortrait;
        public GameObject responseDetailsPopup;
        public Text responsePlayerName;
        public Text responsePlayerAge;
        public Text responsePlayerNickname;
        public Text responsePlayerOccupation;
        public Text respponseOverallRatingText;

        public BuyButton signPlayerButton;
        public BuyButton scoutPlayerButton;
        public Text signPlayerCostText;
        public Text scoutPlayerCostText;

        public GameObject scoutReport;
        public Text scoutReportBestStatText;
    }
}
