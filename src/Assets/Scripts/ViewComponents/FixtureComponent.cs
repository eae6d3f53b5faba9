/*
 * Fills one fixture tile from a Fixture: both team names, the score once the match has been
 * played, and, when displayHomeAwayColors is set, background tints taken from the two teams.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Models.Calendar.Events;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents
{
    public class FixtureComponent : MonoBehaviour
    {
        public Text home;
        public Text away;
        public Text versus;
        public Image awayBG;
        public Image homeBG;
        public bool displayHomeAwayColors;
        public Color league;
        public Color cup;
        public Color final;
        public Color friendly;

        /// <summary>
        /// The versus text is only replaced for played fixtures, so an unplayed one keeps the
        /// prefab's text. When displayHomeAwayColors is on, the away background takes the away
        /// team's secondary colour and the home background the home team's primary colour.
        /// </summary>
        public void Setup(Fixture fixture)
        {
            this.home.text = fixture.HomeTeam.Name;
            this.away.text = fixture.AwayTeam.Name;
            if (fixture.HasBeenPlayed)
            {
                this.versus.text = fixture.HomeGoals + " - " + fixture.AwayGoals;
            }
            
            DateTime date = fixture.CalendarEvent.When;
			Color color = Color.green;
			switch (fixture.CompetitionType)
			{
			case MatchType.League:
				color = this.league;
				break;
			case MatchType.Cup:
				color = this.cup;
				break;
			case MatchType.Friendly:
				color = this.friendly;
				break;
			case MatchType.Final:
				color = this.final;
				break;
			}

			if( this.displayHomeAwayColors)
			{
				this.awayBG.color = fixture.AwayTeam.SecondaryColor;
                this.homeBG.color = fixture.HomeTeam.PrimaryColor;
            }

        }
    }
}
