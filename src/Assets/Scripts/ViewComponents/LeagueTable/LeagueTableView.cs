/*
 * Draws a division's league table by cloning the header row once per team and refilling the clones
 * from the table's ordered records. Setup must run first, because Refresh returns early until the
 * row list exists. Refresh can also swap in a new division before redrawing.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Competition;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.LeagueTable
{
	public class LeagueTableView : MonoBehaviour
	{
		[SerializeField]
		private Font normalRowFont;

		public LeagueTableRow headerRow;
		public VerticalLayoutGroup layoutGroup;
		Division division;
        List<LeagueTableRow> teamsRows;

		public void Setup( Division division)
		{
            this.division = division;

            teamsRows = new List<LeagueTableRow>();
			for( int i=0; i<division.Teams.Count; i++)
			{
				LeagueTableRow row = GameObject.Instantiate(headerRow);
				row.transform.SetParent(this.transform, false);
				teamsRows.Add(row);
			}
			headerRow.GetComponent<LayoutElement>().flexibleHeight = 20;

			Refresh();
		}

		public void Refresh( Division newDivision = null)
		{
			if( newDivision != null)
			{
				this.division = newDivision;
			}
			if( this.teamsRows == null)
			{
				return;
			}

			// Row i receives the i-th ranked record, so the table must not hold more records than
			// the rows created in Setup. SetSiblingIndex(i + 1) keeps the rows in ranking order,
			// starting one place after the first child.
			List<TeamLeagueRecord> orderedTeams = this.division.Table.OrderedTeamRecords;
			for (int i=0; i<orderedTeams.Count; i++)
			{
				TeamLeagueRecord record = orderedTeams[i];
				LeagueTableRow row = teamsRows[i];
				row.transform.SetSiblingIndex(i + 1);
				row.Set(record, normalRowFont, i);
			}
			// Turning the layout group off and on again makes it lay out the reordered children
			// afresh.
			layoutGroup.enabled = false;
			layoutGroup.enabled = true;
		}
	}
}
