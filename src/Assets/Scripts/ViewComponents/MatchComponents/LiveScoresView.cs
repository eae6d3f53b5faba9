/*
 * Builds the live scores list under the title, with the main match first and then every other
 * match of the same competition type. For league matches, it lists only those whose home team is
 * in the same division tier as the main match's home team.
 */
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Database;
using Assets.Scripts.Models.Match;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents.MatchComponents
{
    public class LiveScoresView : MatchViewComponent
    {
        [SerializeField]
        private GameObject title;
        [SerializeField]
        private LiveScoreRow rowPrefab;
        [SerializeField]
        private RectTransform parentTransform;

        public override void Init()
        {
            base.Init();
            // index starts at the title's position and is pre-incremented, so with the title at 2
            // the main match goes to 3 and the others to 4, 5 and onwards.
            int index = title.transform.GetSiblingIndex();
            CreateRow(this.MainMatch, ++index);
            var matches = this.OtherMatches.Where( m => m.Config.Type == this.MainMatch.Config.Type);
            if( this.MainMatch.Config.Type == MatchType.League)
            {
                matches = this.OtherMatches.Where(m => m.HomeTeam.Team.Division.Tier == this.MainMatch.HomeTeam.Team.Division.Tier && m.Config.Type == this.MainMatch.Config.Type).ToArray();
            }
            foreach ( MatchModel m in matches)
            {
                CreateRow(m, ++index);
            }
        }

        private void CreateRow(IMatch match, int index)
        {
            LiveScoreRow row = GameObject.Instantiate(this.rowPrefab);
            row.SetUp(match);
            row.transform.SetParent(this.parentTransform, false);
            row.transform.SetSiblingIndex(index);
        }
    }
}
