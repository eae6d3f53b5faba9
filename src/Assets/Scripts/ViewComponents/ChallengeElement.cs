/*
 * Fills one challenge row: the title, the completed or incomplete colour on the completion image,
 * and the icon named after the challenge type.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents.Common;

namespace Assets.Scripts.ViewComponents
{
	public class ChallengeElement : MonoBehaviour 
	{
	    [SerializeField] private IconController iconController;
		[SerializeField] private Text title;
		[SerializeField] private Image completedImage;
		[SerializeField] private Color completeColor;
		[SerializeField] private Color incompleteColor;

		public void SetUp(Challenge challenge)
		{
			completedImage.color = challenge.Complete ? completeColor : incompleteColor;
			title.text = challenge.Title;
			// The icon element's name must equal the enum name exactly, or no icon is shown.
			iconController.Activate(challenge.Type.ToString());
		}
	}
}
