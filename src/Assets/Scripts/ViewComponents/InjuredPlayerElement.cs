/*
 * One row for an injured player, showing the first name, the days left summed over all injuries,
 * and the portrait. Its button raises OnPlayerClicked with this player.
 */
using System;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents;

public class InjuredPlayerElement : MonoBehaviour 
{
	public Text name;
	public Text days;
	public PlayerPortraitView portrait;
	public Button button;

	public event Action<Player> OnPlayerClicked;

	public void SetUp(Player player)
	{
		name.text = player.FirstName;
		days.text = player.Injuries.Sum(x=> x.DaysLeft).ToString();
		portrait.Setup(player.FaceData);

		button.onClick.AddListener(()=> {
			if(OnPlayerClicked != null)
				OnPlayerClicked(player);
		});
	}
}
