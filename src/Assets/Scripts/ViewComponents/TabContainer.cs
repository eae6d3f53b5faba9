/*
 * Clicking a tab button activates that tab and deactivates all the others. An out-of-range index
 * deactivates every tab.
 */
using UnityEngine;
using Assets.Scripts.ViewComponents.Common;

namespace Assets.Scripts.ViewComponents
{
	public class TabContainer : MonoBehaviour
	{
		[SerializeField] private TabButton[] tabs;

		private void Awake()
		{
			for (int i = 0; i < tabs.Length; i++)
			{
				// Copied on each pass so that each listener keeps its own index, not the loop's
				// final value.
				int index = i;
				tabs[i].button.onClick.AddListener(() => ActivateTab(index));
			}
		}

		public void ActivateTab(int index)
		{
			for (int i = 0; i < tabs.Length; i++)
			{
				if (i == index)
				{
					tabs[i].Activate();
				}
				else
				{
					tabs[i].Deactivate();
				}
			}
		}
	}
}
