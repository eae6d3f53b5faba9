/*
 * Lists up to two injured players of a team and offers to heal them for coins. Refresh destroys
 * the old rows before building new ones. Clicking a row opens a confirm popup. Confirming spends
 * 100 coins, clears that player's injuries and refreshes, or opens the reward screen if the user
 * cannot afford it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Scripts.Models;
using Assets.Scripts.Views;
using Assets.Scripts.Helpers;
using Assets.Scripts.Database.SaveGame;

public class InjuryLiveView : MonoBehaviour 
{
	public RectTransform container;
	public Text emptyText;
	public InjuredPlayerElement prefab;
	private Team team;
	private List<InjuredPlayerElement> elements = new List<InjuredPlayerElement>();

	public void Setup(Team team)
	{
		this.team = team;
		Refresh();
	}

	private void Refresh()
	{
		foreach(var element in elements)
			Destroy(element.gameObject);

		elements.Clear();

		var players = team.Players.Where(x => x.IsInjured).ToArray();
		emptyText.gameObject.SetActive(players.Length == 0);

		// Only the first two injured players get a row. With three injured, the third is not
		// shown, and the empty text stays hidden.
		for(int i = 0; i < 2; i++)
		{
			if(players.Length > i)
			{
				var element = Instantiate(prefab);
				element.transform.SetParent(container, false);
				element.SetUp(players[i]);
				element.OnPlayerClicked += HandlePlayerClicked;
				elements.Add(element);
			}
		}
	}

	private void HandlePlayerClicked(Player player)
	{
		var cost = 100;
		var popup = new PopupViewController("Heal Injury", "Spend " + cost + " coins to remove all injuries on this player.", "Confirm", ()=> {
			HandleHealPlayer(player);
		});

		popup.ActivateCancel("Cancel", popup.Close);
	}

	/// <summary>
	/// Affordability is checked again here because the balance may have changed while the popup was
	/// open.
	/// </summary>
	private void HandleHealPlayer(Player player)
	{
		var cost = 100;
		var user = GenericSingleton<SaveGameData>.Instance.User;

		if(user.CanAfford(cost))
		{
			player.ClearInjuries();
			GenericSingleton<SaveGameData>.Instance.User.SpendCoins(cost, "magic-spray");
			Refresh();
		}
		else
		{
			new PlayerRewardViewController();
		}
	}
}
