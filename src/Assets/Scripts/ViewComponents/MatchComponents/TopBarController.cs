/*
 * Shows the main match's team names, colours, minute clock and score in the top bar. Init copies
 * names and colours once; the clock is rewritten on every tick, while the score texts change only
 * when a "goal" event arrives, so before the first goal they show whatever they were set to in the
 * scene.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Models.Match.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
	public class TopBarController : MatchViewComponent
	{
		[SerializeField]
		private Text homeScore;

		[SerializeField]
		private Text awayScore;

		[SerializeField]
		private Text homeName;

		[SerializeField]
		private Text awayName;

		[SerializeField]
		private Image homeImage;

		[SerializeField]
		private Image awayImage;

		[SerializeField]
		private Text timeText;
		
		public override void Init()
		{
			SetMatches(MainMatch);

			homeName.text = MainMatch.HomeTeam.Team.Name;
			awayName.text = MainMatch.AwayTeam.Team.Name;
			homeImage.color = MainMatch.HomeTeam.TeamColor;
			awayImage.color = MainMatch.AwayTeam.TeamColor;
		}

		public override void HandleMatchTick(int matchTime)
		{
			// matchTime / 60 is integer division, so 125 seconds gives 2 and shows "2'"; Floor
			// does not change the value.
			string minutes = Mathf.Floor(matchTime / 60).ToString("0");

			timeText.text = minutes + "'";
		}

		public override void HandleMatchEvent(MatchEvent evt)
		{
			if (evt.EventType == "goal")
			{
				UpdateScores();
			}
		}

		private void UpdateScores()
		{
			// Score is indexed by the team object, so both teams must be keys in it.
			homeScore.text = MainMatch.Score[MainMatch.HomeTeam].ToString();
			awayScore.text = MainMatch.Score[MainMatch.AwayTeam].ToString();
		}
	}
}
