/*
 * Opens a scrollable list of every calendar match fixture that involves one team. It reads the
 * calendar from the shared save data, filters and casts the events to fixtures, and adds one
 * fixture element per fixture under the view's scroll parent.
 */
using System.Linq;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Events;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.ViewComponents;

namespace Assets.Scripts.Views
{
    public class FixtureViewController : BaseViewController<FixturesView>
    {
        private Models.Calendar.Calendar calendar;

        public FixtureViewController(Models.Team team)
        {
            View.close.onClick.AddListener(Close);
            calendar = GenericSingleton<SaveGameData>.Instance.Calendar;
            // Only calendar events whose EventType is exactly "match" are kept here.
            var fixtures = calendar.Events.Where(x => x.EventType == "match");
            // Events whose arguments are not a Fixture are dropped before the cast, so the cast
            // cannot fail. The remaining fixtures are then narrowed to those that involve the
            // given team.
            var processedFixtures = fixtures
                .Where(e => e.CalendarEventArgs is Fixture)
                .Select(e => (Fixture) e.CalendarEventArgs)
                .ToList()
                .Where(e => e.InvolvesTeam(team))
                .ToList();

            foreach (var fixture in processedFixtures)
            {
                var fixtureComponent = UnityEngine.Object.Instantiate(View.fixtureElement);
                // Each element gets a fixed minimum row height of 250 before it is set up.
                fixtureComponent.GetComponent<UnityEngine.UI.LayoutElement>().minHeight = 250;
                fixtureComponent.Setup(fixture);
                // Passing false keeps the element's local layout values instead of its world
                // position when it is parented.
                fixtureComponent.transform.SetParent(View.scrollParent, false);
            }
        }
        protected override string ViewResourcePath
        {
            get { return "FixturesView"; }
        }
    }
}
