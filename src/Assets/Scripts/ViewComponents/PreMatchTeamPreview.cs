/*
 * Fills the home and away text boxes from a MatchConfig with each side's on-field players, one per
 * line in position order. Each line gives the short position, the full name and the overall rating
 * in brackets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Config;
using Assets.Scripts.Models.Match;

namespace Assets.Scripts.ViewComponents
{
	public class PreMatchTeamPreview : MonoBehaviour
	{
		[SerializeField] private Text homePlayers;
		[SerializeField] private Text awayPlayers;

		public void SetUp(MatchConfig config)
		{
			homePlayers.text = ListPlayers(config.HomeTeam);
			awayPlayers.text = ListPlayers(config.AwayTeam);
		}

		private string ListPlayers(MatchTeam team)
		{
			var lines = team.PlayersOnField
				.OrderBy(p => p.Position)
				.Select(p => p.Position.ToShortString() + " " + p.Player.FirstName + " " + p.Player.LastName + " (" + p.Player.OverallRating + ")");
			return string.Join("\n", lines.ToArray());
		}
	}
}
