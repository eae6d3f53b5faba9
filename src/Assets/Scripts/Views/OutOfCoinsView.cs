/*
 * Closeable Unity view with video and shop buttons and a body text label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class OutOfCoinsView : CloseableView
    {
        public Button video;
        public Button shop;
        public Text body;
    }
}
