/*
 * Shows which part of the pitch play is in and who has the ball by moving and recolouring a ball
 * icon over a row of marker transforms. Init and every match tick call the same two updates.
 * Position moves the icon only when the mapped phase index changes. Possession paints the icon in
 * the attacking side's team colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{

    public class PhaseOfPlayIndicator : MatchViewComponent
    {

        /// <summary>
        /// Marker positions indexed by phase value; the away-team mirror 4 - value must also land
        /// inside this array.
        /// </summary>
        [SerializeField]
        public RectTransform[] positions;

        [SerializeField]
        Image ballIcon;

        /// <summary>
        /// Starts at the Midfield value, so a first phase that maps to midfield causes no move and
        /// the icon keeps its scene placement.
        /// </summary>
        int prevPhaseValue = (int)Models.Match.Position.Midfield;

        public override void Init()
        {
            SetMatches(MainMatch);

            UpdatePosition();
            UpdatePossesion();

        }

        public override void HandleMatchTick(int matchTime)
        {
            UpdatePosition();
            UpdatePossesion();
        }

        private void UpdatePossesion()
        {
            // Every branch below overwrites Loose, so the switch always recolours the icon with
            // one of the two team colours.
            var possession = Models.Match.Possession.Loose;
            if (MainMatch.AttackingTeam == MainMatch.HomeTeam)
            {
                possession = Models.Match.Possession.Home;
            }
            else
            {
                possession = Models.Match.Possession.Away;
            }

            switch (possession)
            {
                case Models.Match.Possession.Away:
                    ballIcon.color = MainMatch.AwayTeam.TeamColor;
                    break;
                case Models.Match.Possession.Home:
                    ballIcon.color = MainMatch.HomeTeam.TeamColor;
                    break;
            }
            

        }

        private void UpdatePosition()
        {
            // Phase values are stored from the home side's view, so the index is flipped when the
            // away team attacks. For example, 1 becomes 3.
            int phaseValue = (int)MainMatch.CurrentPhaseOfPlay;

            if (MainMatch.AttackingTeam == MainMatch.AwayTeam)
            {
                phaseValue = 4 - phaseValue;
            }

            // Lerping only on change avoids restarting the animation on every tick while the phase
            // holds.
            if (prevPhaseValue != phaseValue)
            {
                Lerper.LerpTransform(ballIcon.transform, positions[phaseValue].position);
                prevPhaseValue = phaseValue;
            }
        }

    }
}
