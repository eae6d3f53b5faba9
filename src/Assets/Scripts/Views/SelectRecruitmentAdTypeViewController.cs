/*
 * Lists one AdvertType element per entry in RecruitmentConfig.AdConfig and reports which ad the
 * user picks.
 */
using Assets.Scripts.Config;
using Assets.Scripts.ViewComponents.Recruitment;
using System;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class SelectRecruitmentAdTypeViewController : BaseViewController<SelectRecruitmentAdTypeView>
    {
        public SelectRecruitmentAdTypeViewController()
        {
            View.CloseButton.onClick.AddListener(Close);
            foreach (var advertType in RecruitmentConfig.AdConfig)
            {
                var recruitmentType = MonoBehaviour.Instantiate<AdvertType>(View.advertTypePrefab);
                recruitmentType.Setup(advertType);
                recruitmentType.transform.SetParent(View.contentContainer, false);
                // A purchase request raises OnAdChosen with that element's config, then closes the
                // view. Subscribers run before the close, and with none the view simply closes.
                recruitmentType.OnPurchaseRequested += (chosenAd) =>
                {
                    if (OnAdChosen != null)
                        OnAdChosen(chosenAd);
                    this.Close();
                };
            }
        }
        
        public event Action<RecruitmentAdConfig> OnAdChosen;

        protected override string ViewResourcePath
        {
            get { return "SelectRecruitmentAdTypeView"; }
        }
    }
}
