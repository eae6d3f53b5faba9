/*
 * Extension methods that show or hide a CanvasGroup. They switch input on or off at once and set
 * alpha immediately or fade it with Lerper.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Helpers
{
	static class CanvasGroupHelper
	{
		public static void In(this CanvasGroup group, bool instant = false)
		{
			group.blocksRaycasts = true;
			group.interactable = true;

			if(instant)
			{
				group.alpha = 1;
			}
			else
			{
				Lerper.LerpAlpha(group, 1);
			}
		}

		public static void Out(this CanvasGroup group, bool instant = false)
		{
			// Input is cut before the fade starts, so a group that is fading out no longer takes
			// clicks.
			group.blocksRaycasts = false;
			group.interactable = false;

			if (instant)
			{
				group.alpha = 0;
			}
			else
			{
				Lerper.LerpAlpha(group, 0);
			}
		}
	}
}
