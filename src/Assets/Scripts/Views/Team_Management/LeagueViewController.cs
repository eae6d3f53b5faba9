/*
 * Shows one league table per division, in the league's division order, and wires the screen's
 * buttons. The trophies button opens trophies for the user's team. The fixtures button opens
 * fixtures for the division on the current pagination page.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Competition;
using Assets.Scripts.ViewComponents.LeagueTable;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Views
{
    public class LeagueViewController : BaseViewController<LeagueView>
    {
        public LeagueViewController(League league)
        {
            foreach (var division in league.Divisions)
            {
                // Each table is parented in division order. The fixtures button depends on this,
                // because it maps the pagination index straight to a division.
                var view = Object.Instantiate(View.leaguePrefab);
                view.Setup(division);
                view.transform.SetParent(View.scrollParent, false);
            }          

            View.close.onClick.AddListener(Close);
            View.torphies.onClick.AddListener(()=> 
            {
                // The user's team is read from the save data at click time, not when the screen is
                // built.
                var userTeam = GenericSingleton<SaveGameData>.Instance.User.Team;
                var controller = new TrophiesViewController(userTeam);
            });
            View.viewFixtures.onClick.AddListener(() => {
                // CurrentIndex is used directly as an index into Divisions, so page n must be the
                // table built for division n.
                var division = league.Divisions[View.pagination.CurrentIndex];
                var controller = new LeagueFixturesController(division);
            });        
        }

        protected override string ViewResourcePath
        {
            get { return "LeagueView"; }
        }
    }
}
