/*
 * Controls the team designer. Both portraits get the same face data, the pickers start at index 0
 * of the primary and secondary colour lists, and next is enabled only while the name input is
 * non-empty. The random-name button remembers the generated TeamName. On save, if the shown name
 * still equals it, TeamGenerator.UseTeamName records it, and OnComplete is raised with the name
 * and both colours converted from hex.
 */
using System;
using Assets.Scripts.Database;
using UnityEngine.UI;
using Assets.Scripts.Models;
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Helpers;

namespace Assets.Scripts.Views
{
    public class DesignTeamViewController : BaseViewController<DesignTeamView>
    {
        /// <summary>
        /// The last name produced by the random button, or null if it was never pressed.
        /// </summary>
        private TeamName teamName;
        public DesignTeamViewController(FaceData faceData)
        {
            View.homePortrait.Setup(faceData);
            View.awayPortrait.Setup(faceData);

            View.homeColorPicker.SetUp(TeamGenerator.PrimaryColors, 0);
            View.awayColorPicker.SetUp(TeamGenerator.SecondaryColors, 0);

            View.close.onClick.AddListener(Close);
            View.next.onClick.AddListener(HandleSaveClicked);

            View.next.interactable = !string.IsNullOrEmpty(View.teamInput.text);

            View.teamInput.onValueChanged.AddListener((text) =>
            {
                View.next.interactable = !string.IsNullOrEmpty(text);
            });

            View.randomName.onClick.AddListener(()=>{
                teamName = TeamGenerator.GetRandomName();
                View.teamInput.text = teamName.Name;
            });
        }

        public event Action<TeamCreationArgs> OnComplete;

        protected override string ViewResourcePath
        {
            get { return "TeamDesignerView"; }
        }

        private void HandleSaveClicked()
        {
            // Nothing happens when no handler is subscribed or the shown name is empty.
            if (OnComplete != null && !string.IsNullOrEmpty(View.teamName.text))
            {
                if (teamName != null)
                {
                    // The generated name is claimed only when the shown text still matches it; for
                    // example, editing the name after a random pick skips UseTeamName.
                    if (teamName.Name == View.teamName.text)
                    {
                        ContentGeneration.TeamGenerator.UseTeamName(teamName);
                    }
                }
			    var args = new TeamCreationArgs
			    {
			        Name = View.teamName.text,
			        PrimaryColor = View.homeColorPicker.CurrentHexColor.HexToColor(),
			        SecondaryColor = View.awayColorPicker.CurrentHexColor.HexToColor(),
			    };
                OnComplete(args);
            }
        }
    }
}
