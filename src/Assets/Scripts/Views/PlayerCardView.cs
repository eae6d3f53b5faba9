/*
 * Unity references for the player card screen. They cover the name, age, energy, occupation and
 * portrait, prefabs and containers for stats and traits, and buttons for closing, releasing,
 * redesign, magic spray, status and injury.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.ViewComponents;
using Assets.Scripts.ViewComponents.Common;

namespace Assets.Scripts.Views
{
    public class PlayerCardView : BaseView
    {
        public Text nameText;
        public Text ageText;
        public StatView energy;
        public Text occupationText;
        public PlayerPortraitView portrait;
        public ScaledStatView scaledStatPrefab;
        public BasicStatView basicStatView;
        public MajorTraitView majorTraitViewPrefab;
        public MinorTraitView minorMajorTraitViewPrefab;
        public RectTransform statsContainer;
        public RectTransform traitContainer;
        public Button close;
        public Button release;

        public BuyButton redesign;
        public BuyButton magicSpray;
        public IconController status;
        public Button InjuryButton;

        /// <summary>
        /// Six stat names, in a fixed order. Because the field is public, a serialized value set in
        /// the Inspector replaces this default list.
        /// </summary>
        public string[] scaledStats = new string[] {
                "Shooting",
                "Passing",
                "Dribbling",
                "Tackling",
                "Stamina",
                "Goalkeeping"
        };
    }
}
