/*
 * Holds inspector references for a coach panel (title text, locked and unlocked state objects, and
 * training slot elements), and Setup takes a coach type name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Training
{
    public class CoachElement : MonoBehaviour
    {
        [SerializeField]
        private Text title;
        [SerializeField]
        private GameObject locked;
        [SerializeField]
        private GameObject unlocked;

        [SerializeField]
        private TrainingSlotElement[] slots;

        public void Setup(string coachType)
        {
        }
    }
}
