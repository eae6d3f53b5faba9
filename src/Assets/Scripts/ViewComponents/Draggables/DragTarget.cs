/*
 * Drop zone that forwards the EventSystem's pointer enter, pointer exit and drop callbacks as C#
 * events carrying itself, which DragHandler subscribes to. Refresh marks every Draggable below it
 * as belonging to this target. The required Graphic lets the zone receive raycasts.
 */
using System;
using Assets.Scripts.ViewComponents.Draggables;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Draggables {
    [RequireComponent(typeof(Graphic))]
    public class DragTarget : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler {
        public DragHandler dragHandler;

        public event Action<DragTarget> PointerEnter;
        public event Action<DragTarget> PointerExit;
        public event Action<DragTarget> Drop;

        void Start() {
            Refresh();
        }

        public void Refresh() {
            // GetComponentsInChildren searches nested children as well, so draggables deeper in
            // the hierarchy are claimed too.
            var draggablesInChildren = GetComponentsInChildren<Draggable>();
            for (var i = 0; i < draggablesInChildren.Length; i++) {
                draggablesInChildren[i].CurrentDragTarget = this;
            }
        }

        public void OnPointerEnter(PointerEventData eventData) {
            if (PointerEnter != null) {
                PointerEnter(this);
            }
        }

        public void OnPointerExit(PointerEventData eventData) {
            if (PointerExit != null) {
                PointerExit(this);
            }
        }

        public void OnDrop(PointerEventData eventData) {
            if (Drop != null) {
                Drop(this);
            }
        }
    }
}
