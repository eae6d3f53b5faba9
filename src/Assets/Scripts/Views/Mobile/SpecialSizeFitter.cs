/*
 * Resizes its own RectTransform every frame to follow a target's height plus padding taken from
 * the width difference between the two.
 */
using UnityEngine;

namespace Assets.Scripts.Views.Mobile
{
    public class SpecialSizeFitter : MonoBehaviour
    {
        public RectTransform target;
        public RectOffset extraPadding;
        public bool autoCalculatePadding = true;

        private void Update() {
            var self = (RectTransform)transform;
            var targetSize = target.sizeDelta;
            // The margin is half of the extra width. With autoCalculatePadding on, twice the
            // margin is added back, so the height grows by the full width difference. For example,
            // own width 300 and target width 260 with target height 100 gives a height of 140.
            // With the flag off, the height simply equals the target's.
            var cachedSize = self.sizeDelta;
            var extraWidth = cachedSize.x - targetSize.x;
            var margin = extraWidth / 2;

            cachedSize.y = targetSize.y;
            if (autoCalculatePadding) {
                cachedSize.y += margin * 2;
            }

            self.sizeDelta = cachedSize;
        }
    }
}
