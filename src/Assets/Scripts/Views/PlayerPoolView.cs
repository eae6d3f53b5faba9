/*
 * Holds the player selection screen's references. HideHelpText slides the help panel away by
 * giving Lerper a target at world y = -500, with x and z unchanged.
 */
using Assets.Scripts.ViewComponents.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class PlayerPoolView : BaseView
    {
        public RectTransform scrollArea;
        public RectTransform helpText;
        public Button confirm;
        public Text playerCount;
        public Text title;
        public Color activatedColor;
        public PlayerCardListElement elementPrefab;
        public Button close;
        public Button extraButton;

        public void HideHelpText()
        {
            var pos = helpText.transform.position;
            pos.y = -500;
            Lerper.LerpTransform(helpText.transform, pos);
        }
    }
}
