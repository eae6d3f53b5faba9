/*
 * Fills each division of a league up to the league size with generated teams, with lower divisions
 * getting weaker teams.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Competition;
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.ContentGeneration
{
    class LeaguePopulator
    {
        private League league;

        public LeaguePopulator(League league)
        {
            this.league = league;
        }

        public void PopulateDivisions()
        {
            int quality = 75;
            foreach (var division in league.Divisions)
            {
                var teams = division.Teams;
                for (int i = 0; i < GameConstants.LEAGUE_SIZE; i++)
                {
                    // Unity's integer Range excludes the upper bound, so the first division draws
                    // 65 to 84; the draw happens even for slots that already hold a team.
                    int teamQuality = UnityEngine.Random.Range(quality - 10, quality + 10);
                    // Existing teams take the first slots, so only the missing ones are generated.
                    if (teams.Count <= i)
                    {
                        var team = TeamGenerator.Generate(teamQuality, true);
                        division.AddTeam(team);
                    }
                }
                division.Update();
                // Base quality runs 75, 55, 35 and 15, then clamps to 1 from the fifth division
                // on.
                quality -= 20;
                quality = UnityEngine.Mathf.Clamp(quality, 1, 100);
            }
        }
    }
}
