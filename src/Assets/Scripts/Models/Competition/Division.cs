/*
 * One tier of a league, holding its teams, its fixtures and a league table. AddTeam, RemoveTeam,
 * AddFixture and ClearFixtures keep Team.Division and Fixture.Competition in step with the lists.
 * The lists are exposed only read-only, so these methods are the way to change them. Table is
 * recomputed only when Update is called.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models.Calendar.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Assets.Scripts.Models.Competition
{
    public class Division : IModel, ICompetition
    {
        public Division(int tier)
        {
            // League keeps divisions sorted by ascending Tier, so a lower number sits nearer the
            // top.
            Tier = tier;
            this.teams = new List<Team>();
            this.fixtures = new List<Fixture>();
            Table = new LeagueTable();
        }

        public League League { get; set; }
        public int? ID { get; set; }
        private List<Team> teams;
        private List<Fixture> fixtures;
        public ReadOnlyCollection<Team> Teams { get {return teams.AsReadOnly(); } }
        public ReadOnlyCollection<Fixture> Fixtures { get { return fixtures.AsReadOnly(); } }
        public int Tier { get; private set; }
        public LeagueTable Table { get; private set; }

        public void AddTeam(Team team)
        {
            teams.Add(team);
            team.Division = this;
        }

        public void AddFixture(Fixture fixture)
        {
            fixtures.Add(fixture);
            fixture.Competition = this;
        }

        public void RemoveTeam(Team team)
        {
            teams.Remove(team);
            // Clears Team.Division even if the team was not in this division's list.
            team.Division = null;
        }

        public void Update()
        {
            Table.Update(this);
        }

        public void ClearFixtures()
        {
            foreach (Fixture fixture in fixtures) {
                fixture.Competition = null;
            }
            fixtures.Clear();
        }
    }
}
