/*
 * A named league whose divisions are kept sorted by ascending Tier, so index 0 is the top
 * division. ApplyPromotionsAndRelegations reads each division's last computed table, awards
 * trophies, moves top teams up one division and bottom teams down one. ClearFixtures drops every
 * division's fixtures and rebuilds its table.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Assets.Scripts.Models.Competition
{
    public class League : IModel
    {
        public League(string name)
        {
            this.Name = name;
            this.divisions = new List<Division>();
        }

        public int? ID { get; set; }
        private List<Division> divisions;
        public ReadOnlyCollection<Division> Divisions {get { return divisions.AsReadOnly(); }}
        public string Name { get; private set; }

        /// <summary>
        /// Tiers are numbered from 1: an amount of 3 creates tiers 1, 2 and 3.
        /// </summary>
        public void GenerateEmptyDivisions(int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                Division division = new Division(i + 1);
                AddDivision(division);
            }
        }

        public void AddDivision(Division division)
        {
            division.League = this;
            //Sort by tier
            for (int i = divisions.Count, j = 0; j < i; j++)
            {
                if (division.Tier < divisions[j].Tier)
                {
                    divisions.Insert(j, division);
                    return;
                }
            }
            divisions.Add(division);
        }

        public void ApplyPromotionsAndRelegations()
        {
            for (int tier = 0; tier < divisions.Count; tier++)
            {
                Division div = Divisions[tier];
                // Needs each division's Table updated beforehand, or OrderedTeamRecords is null.
                // Because the table is not refreshed during this loop, teams moved into a division
                // earlier in the loop are not in its list and are not moved twice.
                var teamsOrdered = div.Table.OrderedTeamRecords.Select(r => r.Team).ToList();

                //Winner goes to Hall of Fame
                if (tier == 0){
                    //Add trophy for the top team
                    GenericSingleton<SaveGameData>.Instance.Trophies.Add(new Trophy()
                    {
                        Name = "division_" + div.Tier,
                        TeamID = teamsOrdered[0].ID
                    });
                }
                else {
                    //Winners go up
                    List<Team> toMoveUp = new List<Team>();
                    // Each of the top PROMOTION_PLACES teams receives a trophy named after its
                    // division, not only the first-placed one.
                    for (int x = 0; x < GameConstants.PROMOTION_PLACES; x++)
                    {
                        toMoveUp.Add(teamsOrdered[x]);

                        //Add trophy for the top team
                        GenericSingleton<SaveGameData>.Instance.Trophies.Add(new Trophy()
                        {
                            Name = "division_" + div.Tier,
                            TeamID = teamsOrdered[x].ID
                        });
                    }
                    foreach (Team t in toMoveUp)
                    {
                        div.RemoveTeam(t);
                        // Divisions[tier - 1] is the division directly above; it has already been
                        // processed, so promoted teams stay there this season.
                        this.Divisions[tier - 1].AddTeam(t);
                    }
                }
                //Losers go down
                List<Team> toMoveDown = new List<Team>();
                for (int x = 0; x < GameConstants.RELEGATION_PLACES; x++)
                {
                    // Counts up from the bottom of the table: with 10 teams and 2 places, indices
                    // 9 and 8 are relegated.
                    toMoveDown.Add(teamsOrdered[teamsOrdered.Count - 1 - x]);
                }
                foreach (Team s in toMoveDown)
                {
                    div.RemoveTeam(s);
                    // Teams relegated from the lowest division are removed but added nowhere, so
                    // they end with no division.
                    if (tier < divisions.Count - 1)
                    {
                        this.divisions[tier + 1].AddTeam(s);
                    }
                }
            }

        }

        public void ClearFixtures()
        {
            foreach (Division division in Divisions)
            {
                division.ClearFixtures();
                // Updating after clearing resets the table to zeroed records for the division's
                // current teams.
                division.Update();
            }
        }
    }
}
