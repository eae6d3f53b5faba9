/*
 * Shows one player as a list card. The card has the full name with nickname, overall rating, an
 * injury or red-card icon, an energy bar, a portrait in the team's primary colour, and a
 * configurable set of stat values coloured by value. SetUp stores the player, fills the card and
 * hooks the Button, so a click raises OnPressed with that stored player and this card. Select
 * shows or hides a tick mark.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.Common {
    [Serializable]
    public class PlayerStatListElement {
        public string stat;
        public Text text;
    }

    [RequireComponent(typeof(Button))]
    public class PlayerCardListElement : MonoBehaviour {
        
        [SerializeField] Text playerName;
        [SerializeField] Text overallRating;
        [SerializeField] IconController iconController;
        [SerializeField] StatView energyBar;
        [SerializeField] PlayerPortraitView portrait;
        [SerializeField] GameObject tick;
        [SerializeField] PlayerStatListElement[] stats;
        
        public event Action<Models.Player, PlayerCardListElement> OnPressed; 

        private Models.Player model;

        public void SetUp(Models.Player player) {
            model = player;
            Refresh(model);
            GetComponent<Button>().onClick.AddListener(HandlePressed);
            
        }

        public void Refresh(Models.Player player) {
            // For first name Jo, nickname Ace and last name Smith this shows Jo 'Ace' Smith.
            playerName.text = player.FirstName + " '" + player.Nickname + "' " + player.LastName;
            overallRating.text = player.OverallRating.ToString();

            // Injury takes priority over suspension and only one icon is shown. A player who is
            // neither has the icon area cleared.
            if (player.IsInjured) {
                iconController.Activate("injury");
            }
            else if (player.IsSuspended) {
                iconController.Activate("red-card");
            }
            else {
                iconController.Clear();
            }
           
            energyBar.ApplyStatValue(player.Energy);

            portrait.Setup(player.FaceData, player.Team.PrimaryColor);

            foreach (var statListElement in stats) {

                int value = player.GetStatValue(statListElement.stat);
                statListElement.text.text = value.ToString();
                statListElement.text.color = Config.GameConstants.GetStatValueBasedColor(value);

            }
        }

        public void Select(bool active) {
            tick.SetActive(active);
        }

        private void HandlePressed() {
            if (OnPressed != null) {
                OnPressed(model, this);
            }
        }
    }
}
