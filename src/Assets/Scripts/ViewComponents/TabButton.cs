/*
 * Switches a tab between its selected and unselected look by showing one set of objects and hiding
 * the other. It can optionally tie the button's interactable state to that switch.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Common {
    public class TabButton : MonoBehaviour {
    
        public Button button;
        public bool setInteractable;

        [SerializeField] private GameObject[] activated;
        [SerializeField] private GameObject[] deactivated;

        public void Activate() {
            SetActiveState(activated, true);
            SetActiveState(deactivated, false);
        }

        public void Deactivate() {
            SetActiveState(activated, false);
            SetActiveState(deactivated, true);
        }

        private void SetActiveState(GameObject[] objects, bool value) {
            foreach (var o in objects) {
                o.gameObject.SetActive(value);
            }

            // Runs once per array, so the second call decides. Activate leaves the button
            // non-interactable and Deactivate leaves it interactable.
            if (setInteractable) {
                button.interactable = value;
            }
        }

    }
}
