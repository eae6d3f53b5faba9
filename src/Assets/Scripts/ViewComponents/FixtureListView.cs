/*
 * Rebuilds a short list of upcoming fixtures for the user's team. Setup destroys the tiles from
 * the previous call and reads calendar events from the save-game singleton. It keeps "match"
 * events on or after the given date whose args are Fixture objects involving the user, then builds
 * tiles for the first two in calendar order. The empty text shows only when no fixture qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Calendar;
using Assets.Scripts.Models.Calendar.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ViewComponents
{
    public class FixtureListView : MonoBehaviour
    {
        public RectTransform container;
        public Text emptyText;
        public FixtureComponent fixturePrefab;
        /// <summary>
        /// Holds the tiles from the last Setup call so the next call can destroy them before
        /// building new ones.
        /// </summary>
        private List<FixtureComponent> fixtureComponents = new List<FixtureComponent>();


        public void Setup(DateTime currentDate)
        {
            Models.Calendar.Calendar calendar = GenericSingleton<SaveGameData>.Instance.Calendar;

            foreach (var fixtureComponent in this.fixtureComponents)
            {
                Destroy(fixtureComponent.gameObject);
            }

            this.fixtureComponents.Clear();

            // store any matches found
            IEnumerable<CalendarEvent> matches = calendar.Events.Where(x => x.EventType == "match" && x.When >= currentDate);
            // OfType drops any event whose args are not a Fixture before the InvolvesUser filter
            // runs.
            List<Fixture> fixtures = matches.Select(e => e.CalendarEventArgs).OfType<Fixture>().ToList().Where(e => e.InvolvesUser).ToList();
            

            if (fixtures != null)
            {
                this.emptyText.gameObject.SetActive(fixtures.Count == 0);
                var count = 0;

				foreach (Fixture f in fixtures)
				{
					// Caps the list at two tiles; with five qualifying fixtures, only the first
					// two in calendar order are shown.
					if (count >= 2) break;
					count++;
					FixtureComponent fixtureComponent = Instantiate(this.fixturePrefab);
					fixtureComponent.Setup(f);
					fixtureComponent.transform.SetParent(this.container, false);
					this.fixtureComponents.Add(fixtureComponent);
				}
            }
            else
            {
                this.emptyText.gameObject.SetActive(true);

            }
        }
    }
}
