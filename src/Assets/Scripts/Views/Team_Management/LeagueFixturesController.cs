/*
 * Lists a division's fixtures grouped by match day. Fixtures are sorted by event time. A new
 * fixture block is started whenever the calendar date changes from the previous fixture. Each
 * block is labelled with a running match-day number appended to its existing text.
 */
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Models.Competition;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Views
{
    public class LeagueFixturesController : BaseViewController<LeagueFixturesView>
    {
        public LeagueFixturesController(Division division)
        {
            // Sorting by time puts fixtures on the same date next to each other, which the
            // date-change check below relies on.
            var orderedFixtures = division.Fixtures.OrderBy(x => x.CalendarEvent.When);

            // The first block is created and labelled 1 before the loop. With no fixtures, it
            // stays on screen but is never set up.
            var element = UnityEngine.Object.Instantiate(View.fixturePrefab);
            element.transform.SetParent(View.scrollParent, false);

            Fixture lastFixture = null;            
            var matchDayFixtures = new List<Fixture>();
            var matchDay = 1;
            // The number is appended to whatever text the prefab's label already holds, not put in
            // its place.
            element.matchDay.text += matchDay;
            matchDay++;

            foreach (var fixture in orderedFixtures)
            {
                if (lastFixture != null)
                {
                    // A date change closes the current group. Its fixtures go into the current
                    // block, and a new block with the next number is started. For example,
                    // fixtures on a Saturday, the same Saturday and then a Sunday give block 1
                    // with two fixtures and block 2 with one.
                    if (lastFixture.CalendarEvent.When.Date != fixture.CalendarEvent.When.Date)
                    {
                        element.SetUp(matchDayFixtures.ToArray());
                        matchDayFixtures.Clear();

                        element = UnityEngine.Object.Instantiate(View.fixturePrefab);
                        element.transform.SetParent(View.scrollParent, false);
                        element.matchDay.text += matchDay;
                        matchDay++;
                    }
                }

                lastFixture = fixture;
                matchDayFixtures.Add(fixture);
            }

            // The last group is never closed inside the loop, so it is written into the final
            // block here.
            if (matchDayFixtures.Count() > 0)
            {
                element.SetUp(matchDayFixtures.ToArray());
                matchDayFixtures.Clear();
            }

            View.close.onClick.AddListener(Close);
            // The title uses the division's Tier, for example "Division 2".
            View.title.text = "Division " + division.Tier;
        }

        protected override string ViewResourcePath
        {
            get { return "LeagueFixturesView"; }
        }
    }
}
