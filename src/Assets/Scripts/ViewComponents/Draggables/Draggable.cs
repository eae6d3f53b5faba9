/*
 * An item that can be dragged. It raises DragStart and DragEnd with itself for DragHandler and
 * follows the mouse while dragged. CurrentDragTarget records the target it belongs to, set by
 * DragTarget.Refresh or by DragHandler on a drop.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Draggables {

    [RequireComponent(typeof(CanvasGroup))]
    public class Draggable : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

        [SerializeField] private DragTarget currentDragTarget; 

        public DragTarget CurrentDragTarget {
            get { return currentDragTarget; }
            set { currentDragTarget = value; }
        }

        /// <summary>
        /// Stays unset until Start runs, which is why DragHandler checks it for null before
        /// toggling raycast blocking.
        /// </summary>
        public CanvasGroup CanvasGroup { get; private set; }

        public event Action<Draggable> DragStart;
        public event Action<Draggable> DragEnd;

        void Start() {
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        public void OnBeginDrag(PointerEventData eventData) {
            if (DragStart != null) {
                DragStart(this);
            }
        }

        public void OnDrag(PointerEventData eventData) {
            transform.position = Input.mousePosition;
        }

        public void OnEndDrag(PointerEventData eventData) {
            if (DragEnd != null) {
                DragEnd(this);
            }
        }
    }
}
