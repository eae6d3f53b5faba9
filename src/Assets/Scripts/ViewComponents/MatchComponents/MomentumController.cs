/*
 * After each match event, updates the home and away momentum bars, filling each to the team's
 * momentum divided by MatchTeam.MAX_MOMENTUM.
 */
using Assets.Scripts.Models.Match;
using Assets.Scripts.Models.Match.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class MomentumController : MatchViewComponent
    {
        [SerializeField]
        private Image homeMomentum;
        [SerializeField]
        private Image awayMomentum;

        public override void HandleMatchEvent(MatchEvent evt)
        {
            // The float cast keeps the division fractional; for example, momentum 25 out of a
            // maximum of 100 fills 0.25.
            homeMomentum.fillAmount = MainMatch.HomeTeam.Momentum/(float)MatchTeam.MAX_MOMENTUM;
            awayMomentum.fillAmount = MainMatch.AwayTeam.Momentum/(float)MatchTeam.MAX_MOMENTUM;
        }

    }
}
