/*
 * Keeps a list of applied instruction strings for each player and binds every child
 * InstructionToggle to the selected player. SetPlayer copies a player's ActiveInstructions only
 * the first time that player is seen, so later toggle edits persist across re-selection. Each
 * toggle's listener then adds its string to, or removes it from, the current player's list.
 */
using Assets.Scripts.Models.Match;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.TeamManagement
{
    public class InstructionsViewController : MonoBehaviour
    {
        private MatchPlayer model;

        public Dictionary<MatchPlayer, List<string>> AppliedInstructions = new Dictionary<MatchPlayer, List<string>>();

        public void SetPlayer(MatchPlayer player)
        {
            model = player;
            if (!AppliedInstructions.ContainsKey(player))
            {
                AppliedInstructions[player] = new List<string>();
                AppliedInstructions[player].AddRange(player.ActiveInstructions);
            }
            InstructionToggle[] toggles = GetComponentsInChildren<InstructionToggle>();
            foreach (InstructionToggle instructionToggle in toggles)
            {
                // Listeners are cleared before isOn is set, so the assignment cannot fire stale
                // callbacks that add or remove strings in the new player's list. Clearing also
                // stops listeners piling up across calls.
                instructionToggle.Toggle.onValueChanged.RemoveAllListeners();
                instructionToggle.Toggle.isOn = AppliedInstructions[model].Contains(instructionToggle.Instruction);
                instructionToggle.Toggle.onValueChanged.AddListener(value =>
                {
                    if (value)
                        AddInstruction(instructionToggle.Instruction);
                    else
                        RemoveInstruction(instructionToggle.Instruction);
                });
                
            }
        }

        private void AddInstruction(string instruction)
        {
            AppliedInstructions[model].Add(instruction);
        }

        private void RemoveInstruction(string instruction)
        {
            // Removes only the first matching occurrence of the string.
            AppliedInstructions[model].Remove(instruction);

        }
        
    }
}
