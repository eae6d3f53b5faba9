/*
 * Resets and rebuilds the saved season. It clears fixtures and calendar events both in memory and
 * in storage, then fills the league's divisions and schedules fixtures on the save's calendar. An
 * end-season event is added the day after the last fixture. Finally every division, team, player,
 * calendar event and event argument is registered with the save; this runs last so the newly
 * scheduled events, end-season included, are registered too.
 */
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Calendar;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Models.Competition;
using System.Linq;

namespace Assets.Scripts.Models
{
    static class NewSeasonCreator
    {
        public static void CreateNewSeason(League league, Team userTeam)
        {
            var save = GenericSingleton<SaveGameData>.Instance;

            // Clearing in memory and deleting stored records before scheduling keeps the previous
            // season's fixtures and events out of the new one.
            save.League.ClearFixtures();
            save.Calendar.ClearEvents();
            save.CalendarEvents.DeleteAll();
            save.Fixtures.DeleteAll();

            LeaguePopulator populator = new LeaguePopulator(league);
            populator.PopulateDivisions();

            LeagueFixtureScheduler fixtureScheduler = new LeagueFixtureScheduler(save.Calendar, save.League.Divisions.ToList());
            fixtureScheduler.SheduleFixtures();

            // Relies on SheduleFixtures having run first, since that call sets LastFixtureDate.
            var date = fixtureScheduler.LastFixtureDate.AddDays(1);
            var newEvent = new CalendarEvent()
            {
                EventType = "end-season",
                When = date
            };

            save.Calendar.AddEvent(newEvent);

            foreach (var division in league.Divisions)
            {
                save.AddModel(division);

                foreach (var team in division.Teams)
                {
                    save.AddModel(team);

                    foreach (var player in team.Players)
                    {
                        save.AddModel(player);
                    }
                }
            }

            foreach (var evnt in save.Calendar.Events)
            {
                save.AddModel(evnt);

                if (evnt.CalendarEventArgs != null)
                {
                    save.AddModel(evnt.CalendarEventArgs);
                }
            }
        }
    }
}
