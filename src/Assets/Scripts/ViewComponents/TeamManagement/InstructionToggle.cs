/*
 * Pairs a UI Toggle with the instruction string it represents; InstructionsViewController reads
 * both to sync each toggle with a player's applied instructions.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.TeamManagement
{
    public class InstructionToggle : MonoBehaviour
    {
        [SerializeField] private Toggle toggle;
        [SerializeField] private string instruction;

        public Toggle Toggle
        {
            get { return toggle; }
        }

        public string Instruction
        {
            get { return instruction; }
        }
    }
}
