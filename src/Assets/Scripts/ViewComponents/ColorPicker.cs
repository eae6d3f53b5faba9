/*
 * Builds a row of colour swatches from hex strings and tracks one selection, exposed as
 * CurrentColor and CurrentHexColor and copied to an optional preview image. SetUp creates a button
 * per choice and selects the one at currentIndex. A click deselects the previous swatch and
 * selects the clicked one.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Helpers;
using Assets.Scripts.ViewComponents;

namespace Assets.Scripts.ViewComponents
{
	public class ColorPicker : MonoBehaviour 
	{
		public Color32 CurrentColor { get; private set; }
		public string CurrentHexColor { get; private set; }

		[SerializeField] private ColorButton colorPrefab;
		[SerializeField] private Transform buttonsContainer;
		[SerializeField] private Image preview;

		private ColorButton lastSelectedColor;

		public void SetUp(string[] colorChoices, int currentIndex = 0)
		{
			var index = 0;

			foreach(var choice in colorChoices)
			{
					var button = Instantiate(colorPrefab);
					button.transform.SetParent(buttonsContainer, false);
					// The button variable is declared inside the loop, so each listener captures
					// its own swatch.
					button.button.onClick.AddListener(()=> HandleButtonClicked(button));
					button.color.color = choice.HexToColor();

					if(currentIndex == index)
					{
						CurrentColor = choice.HexToColor();     
                        CurrentHexColor = choice;         
						button.Select();
						lastSelectedColor = button;

						if(preview != null)
						{
							preview.color = CurrentColor;
						}
					}
					else
					{
						button.Deselect();
					}

					index++;
			}
		}

    	void HandleButtonClicked (ColorButton button)
    	{
    		lastSelectedColor.Deselect();
    		var color = button.Select(); 
    		CurrentColor = color;
    	    // The hex string is rebuilt from the colour by RandomUtils.ColorToHex rather than
    	    // copied from the input, so its format follows that helper.
    	    CurrentHexColor = RandomUtils.ColorToHex(color);
    		lastSelectedColor = button;

    		if(preview != null)
    		{
    			preview.color = CurrentColor;
    		}
    	}
	}
}
