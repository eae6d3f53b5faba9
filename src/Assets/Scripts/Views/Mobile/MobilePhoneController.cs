/*
 * Shows a phone-style message with one confirm button. The view opens as soon as the controller is
 * built. Confirming hides the view and then raises OnSendText.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Views.Mobile
{
    public class MobilePhoneController : BaseViewController<MobilePhoneView>
    {
        public event Action OnSendText;

        public MobilePhoneController(string text) {
            View.text.text = text;
            View.confirm.onClick.AddListener(SendHandler);
            View.Show();
        }

        /// <summary>
        /// The view is hidden before listeners run, so a listener that opens another screen does so
        /// after the close animation has started.
        /// </summary>
        private void SendHandler() {
            View.Hide();
            if (OnSendText != null) {
                OnSendText();
            }
        }

        protected override string ViewResourcePath
        {
            get
            {
                return "MobileView";
            }
        }
    }
}
