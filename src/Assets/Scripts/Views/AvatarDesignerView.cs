/*
 * Holds the avatar designer's buttons, portrait, swatch sprite, part containers and the template
 * button that is cloned for each option.
 */
using Assets.Scripts.ViewComponents;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class AvatarDesignerView : BaseView
    {
        public Button nextButton;
        public Button reset;
        public Button random;
        public PlayerPortraitView portrait;
        public Button close;

        public Button faceButton;
        public Button hairButton;
        public Button eyesButton;
        public Button moustacheButton;
        public Button beardButton;
        public Button hairColorButton;

        public Sprite colorSwatchSprite;

        public Transform bodyPartContainer;
        public Transform bodyPartChoicesContainer;
        public Transform bodyPartChoicesContentContainer;
        public Button partTemplateButton;

        public Button partBackButton;
        public Button skipOnboarding;
    }
}
