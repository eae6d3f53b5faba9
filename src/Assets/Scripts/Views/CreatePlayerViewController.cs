/*
 * Holds the player-creation form's input fields and buttons, which CreatePlayerDetailsController
 * fills, watches and wires; the class has no behaviour of its own.
 */
using Assets.Scripts.Database;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CreatePlayerViewController : BaseView
	{
        public InputField firstNameTextField;
        public InputField lastNameTextField;
        public InputField nicknameField;
        public InputField occupationText;
        public InputField ageInputField;
        public Button submitButton;
        public Button randomOccupation;
	    public Button randomNickname;
        public Button close;
	}
}
