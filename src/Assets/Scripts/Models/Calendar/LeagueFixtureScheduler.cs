/*
 * Builds round-robin league fixtures for each division and places them on the calendar as weekly
 * "match" events. For each division, GetFixturesSet builds rounds in which teams meet once, and
 * the rounds are shuffled. Each round is then given one match day: the first falls on the Saturday
 * after the coming Sunday, and later rounds follow seven days apart. Every fixture is registered
 * with both its division and the calendar.
 */
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Models.Competition;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Models.Calendar
{
    public class LeagueFixtureScheduler
    {

        public LeagueFixtureScheduler(Calendar calendar, List<Division> divisions)
        {
            this.calendar = calendar;
            this.divisions = divisions;
        }

        public DateTime LastFixtureDate { get; private set; }


        private Calendar calendar;
        private List<Division> divisions;
        /// <summary>
        /// Number of full round sets generated per division; with 1 each pair of teams meets once.
        /// </summary>
        private int iterations = 1;
        private DayOfWeek matchDay = DayOfWeek.Saturday;

        public void SheduleFixtures()
        {
            foreach (Division division in divisions)
            {
                List<List<Fixture>> sets = new List<List<Fixture>>();

                for (int i = 0; i < iterations; i++)
                {
                    sets.AddRange(GetFixturesSet(division).Shuffle());
                }

                // DayOfWeek counts Sunday as 0 and Saturday as 6. From a Wednesday (3): 7 - 3 = 4,
                // plus 6 gives 10 days, the Saturday of the following week. From a Sunday: 7 + 6 =
                // 13 days.
                int daysUntilNextSunday = 7 - (int)calendar.CurrentDay.DayOfWeek;

                int daysToSkip = daysUntilNextSunday + (int)matchDay;
                DateTime matchDate = calendar.CurrentDay.AddDays(daysToSkip);

                for (int x = 0; x < sets.Count; x++)
                {
                    List<Fixture> list = sets[x];
                    for (int i = 0; i < list.Count; i++)
                    {
                        Fixture f = list[i];
                        division.AddFixture(f);

                        var evt = new CalendarEvent() { EventType = "match", When = matchDate };
                        evt.SetCalendarEventArgs(f);
                        calendar.AddEvent(evt);
                    }
                    // Each division restarts from the same date, so rounds line up across
                    // divisions; the value left here is the last round date of the last division
                    // processed.
                    LastFixtureDate = matchDate; //Keep track of the date
                    matchDate = matchDate.AddDays(7);
                }
            }
        }

        /// <summary>
        /// Uses a circle method: n teams give n - 1 rounds of n / 2 matches, pairing index j with
        /// index j + n / 2. With an odd count, the team at the last index has no match in that
        /// round.
        /// </summary>
        private List<List<Fixture>> GetFixturesSet(Division division)
        {
            List<List<Fixture>> sets = new List<List<Fixture>>();
            var teams = division.Teams;
            int amountOfTeams = teams.Count;
            int amountOfSets = amountOfTeams - 1;
            int matchesPerSet = amountOfTeams / 2;
            List<Team> shuffledTeams = teams.Shuffle();

            for (int i = 0; i < amountOfSets; i++)
            {
                List<Fixture> set = new List<Fixture>();
                sets.Add(set);
                for (int j = 0; j < matchesPerSet; j++)
                {
                    Team homeTeam = shuffledTeams[j];
                    Team awayTeam = shuffledTeams[j + matchesPerSet];

                    // Swaps the first pairing of every even-numbered round, so the team held at
                    // index 0 alternates between home and away.
                    if ((j == 0) & (i % 2 == 0))
                    {
                        Team temp = homeTeam;
                        homeTeam = awayTeam;
                        awayTeam = temp;
                    }

                    set.Add(new Fixture() { HomeTeam = homeTeam, AwayTeam = awayTeam });
                }
                //Rotate the teams for the next set
                if (teams.Count() >= 4)
                {
                    // Index 0 stays fixed while the others rotate. With [A,B,C,D]: round one is
                    // A-C and B-D; C moves to index 1 and B to the end, giving [A,C,D,B]. Round
                    // two is A-D and C-B, and round three is A-B and D-C. Each pair meets once,
                    // and rotation happens only with at least four teams.
                    Team bottomTeamThisSet = shuffledTeams[matchesPerSet];
                    Team lastTeamThisSet = shuffledTeams[matchesPerSet - 1];
                    shuffledTeams.Remove(bottomTeamThisSet);
                    shuffledTeams.Remove(lastTeamThisSet);
                    shuffledTeams.Insert(1, bottomTeamThisSet);
                    shuffledTeams.Add(lastTeamThisSet);
                }
            }
            return sets;
        }
    }
}
