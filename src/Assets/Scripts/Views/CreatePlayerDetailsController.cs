/*
 * Controls the player-creation form. It fills occupation and nickname with random picks from
 * ContentGenerator, and overwrites all five fields with a previous PlayerCreationArgs when one is
 * given. It mirrors each field's text into a cached string, and every edit re-checks the cache so
 * submit is enabled only while all five are non-empty. Submitting builds new PlayerCreationArgs
 * from the fields and raises OnSubmit.
 */
using System;
using Assets.Scripts.Helpers;
using Assets.Scripts.Database;
using Assets.Scripts.Models;

namespace Assets.Scripts.Views
{
    public class CreatePlayerDetailsController : BaseViewController<CreatePlayerViewController>
    {
        private System.Collections.Generic.List<Occupation> occupations; 
        private System.Collections.Generic.List<Nickname> nicknames;
        private string currentFirstName;
        private string currentLastName;
        private string currentOccupation;
        private string currentNickname;
        private string currentAge;

        public CreatePlayerDetailsController(PlayerCreationArgs args)
		{
			View.submitButton.onClick.AddListener(HandleSubmit);
            occupations = ContentGenerator.Instance.GetOccupations();
            View.randomOccupation.onClick.AddListener(HandleRandomOccupationClicked);
            // This random default is replaced below when args are supplied.
            View.occupationText.text = occupations.Random().Name;
            View.randomNickname.onClick.AddListener(HandleRandomNicknameClicked);
            View.close.onClick.AddListener(Close);
            nicknames = ContentGenerator.Instance.GetNicknames();
            View.nicknameField.text = nicknames.Random().Name;

            // With null args, the random occupation and nickname stay, and the names and age keep
            // whatever text the prefab holds.
            if (args != null)
            {
                View.ageInputField.text = args.Age.ToString();
                View.firstNameTextField.text = args.FirstName;
                View.lastNameTextField.text = args.LastName;
                View.occupationText.text = args.Occupation;
                View.nicknameField.text = args.Nickname;
            }

            // The cache is read after any overwrite and before the listeners are added, so the
            // text set above does not pass through them, and the first button check sees the
            // prefilled values.
            currentFirstName = View.firstNameTextField.text;
            currentLastName = View.lastNameTextField.text;
            currentNickname = View.nicknameField.text;
            currentOccupation = View.occupationText.text;
            currentAge = View.ageInputField.text;

            View.firstNameTextField.onValueChanged.AddListener((text) =>
                {
                    currentFirstName = text;
                    UpdateNextButtonState();
                });

            View.lastNameTextField.onValueChanged.AddListener((text) =>
                {
                    currentLastName = text;
                    UpdateNextButtonState();
                });

            View.occupationText.onValueChanged.AddListener((text) =>
                {
                    currentOccupation = text;
                    UpdateNextButtonState();
                });

            View.nicknameField.onValueChanged.AddListener((text) =>
                {
                    currentNickname = text;
                    UpdateNextButtonState();
                });  

            View.ageInputField.onValueChanged.AddListener((text) =>
                {
                    currentAge = text;
                    UpdateNextButtonState();
                });  

                // Sets the initial submit state; for example, empty name fields in the prefab
                // leave it disabled.
                UpdateNextButtonState();
        }

		protected override string ViewResourcePath
		{
			get {return "CreatePlayerView"; }
		}

        public event Action<PlayerCreationArgs> OnSubmit;

        private void HandleRandomOccupationClicked()
        {
            View.occupationText.text = occupations.Random().Name;
        }

        /// <summary>
        /// Any single empty field disables submit; text made only of spaces counts as non-empty.
        /// </summary>
        private void UpdateNextButtonState()
        {
            View.submitButton.interactable = !(string.IsNullOrEmpty(currentFirstName) ||
                                              string.IsNullOrEmpty(currentLastName) ||
                                              string.IsNullOrEmpty(currentOccupation) ||
                                              string.IsNullOrEmpty(currentNickname) ||
                                              string.IsNullOrEmpty(currentAge));
        }

        private void HandleRandomNicknameClicked()
        {
            View.nicknameField.text = nicknames.Random().Name;
        }

        /// <summary>
        /// Age is parsed with int.Parse, which throws FormatException for non-numeric text such as
        /// "abc".
        /// </summary>
        private void HandleSubmit()
		{
			var args = new PlayerCreationArgs()
            {
                FirstName = View.firstNameTextField.text,
                LastName = View.lastNameTextField.text,
                Age = int.Parse(View.ageInputField.text),
                Occupation = View.occupationText.text,
                Nickname = View.nicknameField.text
            };

            // The view is not closed here whether or not a handler is subscribed.
            if (OnSubmit != null)
				OnSubmit(args);
		}
	}
}
