/*
 * Builds teams: Init loads the team-name table from ContentGenerator, then GetRandomArgs and
 * Generate draw a name not yet handed out, pair it with random colors, and fill a 12-player roster
 * whose skill scatters around a quality number. usedTeamNames is shared across calls, so Init must
 * run after the content database is open and before any draw. Calling Init again resets which
 * names count as used. GenerateUserTeam builds the roster the same way but assigns a fixed
 * sequence of player templates first.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.ContentGeneration
{
    public static class TeamGenerator
    { 
        /// <summary>
        /// Primary and secondary colors are drawn independently from these two arrays, so any
        /// pairing of one entry from each can occur.
        /// </summary>
        public readonly static string[] PrimaryColors = new[]
        {
            "EAB20FFF",
            "ED4D4DFF",
            "88AFEBFF",
            "7F4790FF",
            "FF5E2FFF",
            "704e00",
        };

        public readonly static string[] SecondaryColors = new[]
        {
            "3EAC5DFF",
            "ce2dbb",
            "FF78D5FF",
            "f0ff4c",
            "42d6d6",
            "91E0E0FF",
        };

        private static List<TeamName> teamNames;
        /// <summary>
        /// Names already handed out; the list only grows until Init replaces it.
        /// </summary>
        private static List<TeamName> usedTeamNames;
        public static void Init()
        {
            teamNames = GenericSingleton<ContentGenerator>.Instance.GetTeamNames();
            usedTeamNames = new List<TeamName>();
        }
        /// <summary>
        /// Unlike GetRandomArgs, this pick is not recorded as used, so it can return names that
        /// teams already carry.
        /// </summary>
        public static TeamName GetRandomName()
        {
            return teamNames.Random();
        }
        public static TeamCreationArgs GetRandomArgs()
        {
            var validNames = teamNames.Where(x => !usedTeamNames.Contains(x)).ToArray();
            TeamName teamName = null;
            // Once every name has been used, this falls back to the full list, so team names
            // repeat instead of the call failing.
            if (validNames.Length > 0)
            {
                teamName = validNames.Random();
            }
            else
            {
                teamName = teamNames.Random();
            }
            UseTeamName(teamName);
            return new TeamCreationArgs
            {
                Name = teamName.Name,
                PrimaryColor = PrimaryColors.Random().HexToColor(),
                SecondaryColor = SecondaryColors.Random().HexToColor(),
            };
        }
        public static void UseTeamName(TeamName teamName)
        {
            usedTeamNames.Add(teamName);
        }
        /// <summary>
        /// Picks the name and colors the same way as GetRandomArgs, then hands the args to the
        /// roster-building overload.
        /// </summary>
        public static Team Generate(int quality, bool createStats = true)
        {
            var validNames = teamNames.Where(x => !usedTeamNames.Contains(x)).ToArray();
            TeamName teamName = null;
            if (validNames.Length > 0)
            {
                teamName = validNames.Random();
            }
            else
            {
                teamName = teamNames.Random();
            }
            UseTeamName(teamName);
            var teamArgs = new TeamCreationArgs
            {
                Name = teamName.Name,
                PrimaryColor = PrimaryColors.Random().HexToColor(),
                SecondaryColor = SecondaryColors.Random().HexToColor(),
            };
            return Generate(quality, teamArgs, createStats);
        }
        public static Team Generate(int quality, TeamCreationArgs teamArgs, bool createStats = true)
        {
            teamArgs.Players = new List<Player>();
            for (int i = 0; i < 12; i++)
            {
                // Unity's integer Random.Range excludes the upper bound, so quality 50 yields
                // 40..59. Quality 95 yields 85..104, and the clamp caps the top values at 100.
                int v = Random.Range(quality - 10, quality + 10);
                v = Mathf.Clamp(v, 1, 100);
                Player p = GenericSingleton<PlayerCreator>.Instance.CreateRandomPlayer(PlayerTemplateCreator.CreateTemplate(v, PlayerTemplateType.Normal));
                teamArgs.Players.Add(p);
            }
            var team = new Team(teamArgs);
            // When enabled, registers a stats entry in the save game whose form record is created
            // with size 5.
            if (createStats)
            {
                GenericSingleton<SaveGameData>.Instance.TeamStats.Add(new TeamStats
                {
                    Team = team,
                    Form = new LimitedSizeStack<string>(5),
                }, null);
            }
            return team;
        }
        public static Team GenerateUserTeam(int quality, TeamCreationArgs teamArgs, bool createStats = true)
        {
            teamArgs.Players = new List<Player>();
            // Template types are consumed front to back, one per player. If the list holds fewer
            // than 12, the remaining players get Normal templates.
            var templateQueue = PlayerTemplateCreator.GetSetTeamTemplateList();
            for (int i = 0; i < 12; i++)
            {
                int v = Random.Range(quality - 10, quality + 10);
                v = Mathf.Clamp(v, 1, 100);
                Player p = null;
                if (templateQueue.Count > 0)
                {
                    p = GenericSingleton<PlayerCreator>.Instance.CreateRandomPlayer(PlayerTemplateCreator.CreateTemplate(v, templateQueue[0]));
                    templateQueue.RemoveAt(0);
                }
                else
                {
                    p = GenericSingleton<PlayerCreator>.Instance.CreateRandomPlayer(PlayerTemplateCreator.CreateTemplate(v, PlayerTemplateType.Normal));
                }
                teamArgs.Players.Add(p);
            }
            var team = new Team(teamArgs);
            if (createStats)
            {
                GenericSingleton<SaveGameData>.Instance.TeamStats.Add(new TeamStats
                {
                    Team = team,
                    Form = new LimitedSizeStack<string>(5),
                }, null);
            }
            return team;
        }
    }
}
