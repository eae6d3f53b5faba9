/*
 * Runs every LateUpdate, after Update, reading the target's size and its own RectTransform size
 * and assigning its own sizeDelta.
 */
using UnityEngine;

namespace Assets.Scripts.Views.Mobile
{
    public class TextMessageElement : MonoBehaviour
    {
        public RectTransform target;

        private void LateUpdate() {
            var targetSize = target.sizeDelta;
            var self = (RectTransform)transform;
            var cachedSize = self.sizeDelta;

            self.sizeDelta = cachedSize;
        }
    }
}
