/*
 * Shows one team's league record in a table row, with each stat in its own Text. The background
 * marks the user's team, or alternates between two colours for other teams.
 */
using Assets.Scripts.Models.Competition;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.LeagueTable
{
	public class LeagueTableRow : MonoBehaviour
	{
		public Image backgroundImage;
		public Text teamNameText;
		public Text playedText;
		public Text winsText;
		public Text drawsText;
		public Text lossesText;
		public Text goalsForText;
		public Text goalsAgainstText;
		public Text goalDifferenceText;
		public Text pointsText;
		public Color userColor;
		public Color computerColor;
		public Color computerColor2;

		/// <summary>
		/// rowIndex only drives the stripe. For computer teams, even indexes get computerColor and
		/// odd ones computerColor2, so index 3 uses computerColor2; the user's row always uses
		/// userColor.
		/// </summary>
		public void Set( TeamLeagueRecord record, Font font = null, int rowIndex = 0)
		{
            this.teamNameText.text = record.Team.Name;
			this.playedText.text = string.Empty + record.GamesPlayed;
            this.winsText.text = string.Empty + record.Wins;
            this.drawsText.text = string.Empty + record.Draws;
            this.lossesText.text = string.Empty + record.Defeats;
            this.goalsForText.text = string.Empty + record.GoalsFor;
            this.goalsAgainstText.text = string.Empty + record.GoalsAgainst;
            this.goalDifferenceText.text = string.Empty + record.GoalDifference;
            this.pointsText.text = string.Empty + record.Points;

			// When a font is passed, every Text under the row, inactive ones included, gets that
			// font and a text colour: black on the user's row, white on others. Without a font,
			// text colours are left unchanged.
			if( font != null)
			{
				Text[] texts = GetComponentsInChildren<Text>(true);
				foreach (Text text in texts)
				{
					text.font = font;
					text.color = record.Team.IsUserTeam ? Color.black : Color.white;
				}
			}
			Color color = record.Team.IsUserTeam ? this.userColor : rowIndex % 2 == 0 ? this.computerColor : this.computerColor2;
			this.backgroundImage.color = color;
		}
	}
}
