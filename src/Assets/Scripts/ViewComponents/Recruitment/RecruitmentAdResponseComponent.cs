/*
 * Shows one row for a recruitment advert response: a portrait, name, rating and a sign button
 * priced at the response's cost. The rating is exact once the player is scouted and is otherwise a
 * range, for example "52 - 68". A sign request raises OnSignPlayerRequested with the stored
 * response.
 */
using System;
using Assets.Scripts.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Recruitment
{
    public class RecruitmentAdResponseComponent : MonoBehaviour
    {
        [SerializeField] private PlayerPortraitView portrait;
        [SerializeField] private Text nameText;
        [SerializeField] private Text ratingText;
        [SerializeField] private BuyButton signButton;
        [SerializeField] private GameObject teamFull;

        private RecruitmentAdResponse response;

        public event Action<RecruitmentAdResponse> OnSignPlayerRequested;

        public void Setup(RecruitmentAdResponse response, bool teamIsFull)
        {
            this.response = response;

            portrait.Setup(response.Player.FaceData);
            nameText.text = response.Player.FirstName + " " + response.Player.LastName;
            ratingText.text = response.Scouted
                ? response.Player.OverallRating.ToString()
                : response.LowerOverallRating + " - " + response.UpperOverallRating;

            signButton.cost = response.Cost;
            signButton.Refresh();
            // Each Setup adds another handler, so a second Setup on this row raises
            // OnSignPlayerRequested twice per press.
            signButton.OnPurchaseRequested += HandleSignRequested;

            // A full squad cannot sign anyone else
            signButton.gameObject.SetActive(!teamIsFull);
            // The team-full marker takes the sign button's place.
            teamFull.SetActive(teamIsFull);
        }

        private void HandleSignRequested()
        {
            if (OnSignPlayerRequested != null)
            {
                OnSignPlayerRequested(response);
            }
        }
    }
}
