/*
 * Holds a popup's title, body, confirm button and cancel button on top of CloseableView.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class PopupView : CloseableView
    {
        public Text title;
        public Text body;
        public Button confirm;
        public Button cancel;
    }
}
