/*
 * Holds the reward screen's buttons, its subtitle and the container that receives one
 * ChallengeElement per challenge.
 */
using Assets.Scripts.ViewComponents;
using Assets.Scripts.ViewComponents.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class PlayerRewardView : BaseView
    {
        public Button close;
        public Button reward;

        public RectTransform challenegesContainer;
        public ChallengeElement challengePrefab;
        public Text subtitle;
    }
}
