/*
 * Opens a popup with a title, a body and a labelled confirm button. A cancel button can be added
 * later through ActivateCancel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;

namespace Assets.Scripts.Views
{
    public class PopupViewController : BaseViewController<PopupView>
    {
        public PopupViewController(string title, string body, string buttonTitle, UnityAction onConfirm = null)
        {
            View.title.text = title;
            View.body.text = body;
            this.ActivateButton(View.confirm, buttonTitle, onConfirm);
            View.close.onClick.AddListener(Close);
        }

        public void ActivateCancel(string title, UnityAction onClick)
        {
            ActivateButton(View.cancel, title, onClick);
        }

        /// <summary>
        /// Shows the button, sets its child Text label and wires the given action. With no action,
        /// the button closes the popup. Listeners are added rather than replaced, so calling this
        /// twice on one button stacks them.
        /// </summary>
        private void ActivateButton(Button button, string title, UnityAction onClick)
        {
            button.gameObject.SetActive(true);
            button.GetComponentInChildren<Text>().text = title;
            if (onClick == null)
                button.onClick.AddListener(Close);
            else
                button.onClick.AddListener(onClick);
        }

        protected override string ViewResourcePath
        {
            get { return "PopupView"; }
        }
    }
}
