/*
 * Holds the title, list container, close button and row prefab used by
 * AdvertResponsesViewController.
 */
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents.Recruitment;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class AdvertResponsesView : BaseView
    {
        public Text title;
        public RectTransform listContainer;
        public Button closeButton;
        public RecruitmentAdResponseComponent responsePrefab;
    }
}
