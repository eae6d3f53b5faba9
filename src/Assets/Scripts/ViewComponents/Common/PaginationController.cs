/*
 * Keeps a row of dot images in step with a ScrollSnap's pages, one dot per item. The active dot
 * marks the current page and the rest use the inactive colour. Start subscribes to the scroller's
 * page-change event and builds the dots. Each page change rebuilds the dots if the item count has
 * changed, then moves the active colour from the last index to the new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Assets.Scripts.ViewComponents.Common {
    [RequireComponent(typeof (HorizontalLayoutGroup))]
    public class PaginationController : MonoBehaviour {
        public UnityEngine.UI.Extensions.ScrollSnap scroller;
        public Image dotPrefab;
        public Color active;
        public Color inactive;
            
        private List<Image> dots;
        /// <summary>
        /// Index of the dot that currently has the active colour. RefreshPages reads it when
        /// colouring rebuilt dots, so the highlight stays in place across a rebuild.
        /// </summary>
        private int lastIndex = 0;
        
        public int CurrentIndex {
            get { return lastIndex; }
        }
        
        public void Start() {
            scroller.onPageChange += HandlePageChange;
            dots = new List<Image>();
            RefreshPages();
        }

        private void HandlePageChange(int index) {
            if (dots.Count != scroller.ItemSize) {
                RefreshPages();
            }
            
            //don't do anything if we don't have enough dots for this index
            if (dots.Count <= index) {
                return;
            }

            dots[lastIndex].color = inactive;
            dots[index].color = active;
            lastIndex = index;
        }

        private void RefreshPages() {
            // With no items the existing dots are left in place rather than removed.
            if (scroller.ItemSize == 0) {
                return;
            }

            foreach (var dot in dots) {
                Destroy(dot.gameObject);
            }
            dots.Clear();

            for (int i = 0; i < scroller.ItemSize; i++) {
                var dot = Instantiate(dotPrefab);
                dot.transform.SetParent(this.transform, false);
                dots.Add(dot);
                dot.color = (i == lastIndex) ? active : inactive;
            }
        }
    }
}
