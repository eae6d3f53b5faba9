/*
 * Shows one status icon for a match player. An ineligible player gets a red card, injury or late
 * icon, checked in that order. An eligible player gets a yellow card only with exactly one
 * booking.
 */
using Assets.Scripts.Models;
using Assets.Scripts.Models.Match;
using UnityEngine;

namespace Assets.Scripts.ViewComponents.Common {
    public class PlayerStatusController : MonoBehaviour {
        [SerializeField] IconController iconController;

        public void UpdateStatus(MatchPlayer player) {
            // Clearing first means an ineligible player matching none of the three cases ends up
            // with no icon.
            iconController.Clear();
            if (!player.IsEligible()) {
                if (player.HasRedCard) {
                    iconController.Activate("red-card");
                }
                else if (player.Player.IsInjured) {
                    iconController.Activate("injury");
                }
                else if (!player.IsAtMatch) {
                    iconController.Activate("late");
                }
            }
            else {
                if (player.NumberOfBookings == 1) {
                    iconController.Activate("yellow-card");
                }
            }
        }
    }
}
