/*
 * Holds the close button, the AdvertType prefab and the container for the list of recruitment ad
 * types.
 */
using Assets.Scripts.ViewComponents.Recruitment;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class SelectRecruitmentAdTypeView : BaseView
    {
        public Button CloseButton;
        public AdvertType advertTypePrefab;
        public RectTransform contentContainer;
    }
}
