/*
 * Creates players and teams from cached content lists. Generated players get random names,
 * occupations and templates, the user's player uses supplied arguments, and premade teams use
 * stored data. Every path builds stats from a template, rolls major traits against those stats and
 * draws a random set of minor traits. Generated and premade players also get a new random face.
 * The constructor reads every content list from ContentGenerator once, so ContentGenerator must be
 * able to serve them before the first instance is made.
 */
using Assets.Scripts.ContentGeneration;
using Assets.Scripts.Database;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts
{
    public class PlayerCreator : GenericSingleton<PlayerCreator>
    {
        /// <summary>
        /// Each major trait gained multiplies the odds of every later roll by this factor.
        /// </summary>
        public const float MAJOR_TRAIT_CHANCE_REDUCTION = 0.5f;
        public const int MIN_AGE = 16;
        public const int MAX_AGE = 65;
        public const int MIN_MINOR_TRAITS = 3;
        public const int MAX_MINOR_TRAITS = 8;

        private List<Nickname> nicknames;
        private List<FirstName> firstNames;
        private List<LastName> lastNames;
        private List<Occupation> occupations;
        private List<PlayerTemplate> templates;
        private List<MajorTrait> majorTraits;
        private List<MinorTrait> minorTraits;

        public PlayerCreator()
        {
            nicknames = ContentGenerator.Instance.GetNicknames();
            firstNames = ContentGenerator.Instance.GetFirstNames();
            lastNames = ContentGenerator.Instance.GetLastNames();
            occupations = ContentGenerator.Instance.GetOccupations();
            templates = ContentGenerator.Instance.GetPlayerTemplates();
            majorTraits = ContentGenerator.Instance.GetMajorTraits();
            minorTraits = ContentGenerator.Instance.GetMinortraits();

        }

        public string ChooseNickname(Player player)
        {
            // Candidates are nicknames whose CanBeGivenTo accepts the player, plus name-based
            // ones. Distinct stops a name found in both from being picked twice as often.
            var nicks = nicknames.Where(n => n.CanBeGivenTo(player)).Select(n => n.Name).ToList();
            nicks.AddRange(Nickname.GetNameBasedNicknames(player.FirstName, player.LastName));
            nicks = nicks.Distinct().ToList();
            // Range excludes Count, so every index is reachable; with no candidates, nicks[0]
            // throws ArgumentOutOfRangeException.
            return nicks[UnityEngine.Random.Range(0, nicks.Count)];
        }


        public Player CreateUserPlayer(PlayerCreationArgs args, int quality)
        {
            // This calls the quality-first overload with its default Normal type, so user players
            // always get the even 10% spread.
            var template = PlayerTemplateCreator.CreateTemplate(quality);
            var stats = template.CreateStats();
            var player = new Player(args, stats, GetMajorTraits(stats), GetMinorTraits());
            player.Nickname = args.Nickname;
            if(string.IsNullOrEmpty(args.Nickname))
                player.Nickname = ChooseNickname(player);
            return player;
        }

        public Player CreateRandomPlayer(PlayerTemplate template)
        {
            var firstName = CollectionRandomizer.Random(firstNames).Name;
            var lastName = CollectionRandomizer.Random(lastNames).Name;
            var occupation = CollectionRandomizer.Random(occupations).Name;
            // Age is 16 to 64, since Range excludes MAX_AGE.
            var player = CreatePlayer(firstName, lastName, string.Empty, UnityEngine.Random.Range(MIN_AGE, MAX_AGE), occupation, template);
            player.Nickname = ChooseNickname(player);
            return player;
        }

        public List<Player> CreateRandomPlayers(int amount)
        {
            var players = new List<Player>(amount);

            for (int i = 0; i < amount; i++)
            {
                var firstName = CollectionRandomizer.Random(firstNames).Name;
                var lastName = CollectionRandomizer.Random(lastNames).Name;
                var occupation = CollectionRandomizer.Random(occupations).Name;
                // Unlike CreateRandomPlayer, the template here is drawn from the cached content
                // list.
                var template = CollectionRandomizer.Random(templates);
                var player = CreatePlayer(firstName, lastName, string.Empty ,UnityEngine.Random.Range(MIN_AGE, MAX_AGE), occupation, template);
                player.Nickname = ChooseNickname(player);
                players.Add(player);
            }


            return players;
        }


        public Team CreateRandomTeam(int playerAmount, string teamName)
        {
            var team = new Team(teamName);
            var players = CreateRandomPlayers(playerAmount);
            foreach (var p in players)
            {
                team.AddPlayer(p);
            }
            return team;
        }

        public Team CreatePremadeTeam(int id)
        {
            // An unknown id leaves premadeTeam null, and the following lines then throw
            // NullReferenceException.
            var premadeTeam = ContentGenerator.Instance.GetPremadeTeams().FirstOrDefault(x => x.ID == id);
            var premadePlayers = ContentGenerator.Instance.GetPremadePlayers().Where(x => x.TeamID == premadeTeam.ID).ToList();
            var team = new Team(premadeTeam.Name);
            foreach (var premadePlayer in premadePlayers)
            {
                // Premade players keep their stored nickname; none is chosen for them, even if it
                // is empty.
                team.AddPlayer(CreatePlayer(premadePlayer));
            }
            return team;
        }

        private Player CreatePlayer(PremadePlayer player)
        {
            // A template ID with no match yields null, and CreateStats then throws.
            var template = templates.FirstOrDefault(x => x.ID == player.Template);
            return CreatePlayer(player.FirstName, player.LastName, player.Nickname, player.Age, player.Occupation, template);
        }

        private Player CreatePlayer(string firstName, string lastName, string nickname, int age, string occupation, PlayerTemplate template)
        {
            var args = new PlayerCreationArgs();
            args.Age = age;
            args.LastName = lastName;
            args.FirstName = firstName;
            args.Nickname = nickname;
            args.Occupation = occupation;
            // A new FaceGenerator per player gives each one a fresh random face.
            args.FaceData = new FaceGenerator().Generate();

            var stats = template.CreateStats();
            return new Player(args, stats, GetMajorTraits(stats), GetMinorTraits());
        }


        private List<MajorTrait> GetMajorTraits(StatCollection stats)
        {
            // Traits are rolled in list order, so earlier traits roll at better odds. A trait with
            // chance 40 succeeds on 0 to 39 out of 0 to 99, which is 40%. After one success, the
            // next such trait needs a roll below 20.
            float chanceLimit = 1;
            List<MajorTrait> myTraits = new List<MajorTrait>();
            foreach (var mjTrait in majorTraits)
            {
                var specificTraitChance = mjTrait.GetChanceOfTraitWithStatValue(stats[mjTrait.AssociatedStat].BaseValue);
                if (UnityEngine.Random.Range(0, 100) < (specificTraitChance * chanceLimit))
                {
                    myTraits.Add(mjTrait);
                    chanceLimit *= MAJOR_TRAIT_CHANCE_REDUCTION;
                }
            }
            return myTraits;
        }

        private List<MinorTrait> GetMinorTraits()
        {
            List<MinorTrait> myTraits = new List<MinorTrait>();
            // Copies the cached list, so removing drawn traits leaves the cache intact and no
            // trait is drawn twice.
            var minors = new List<MinorTrait>(minorTraits);
            // Range excludes MAX_MINOR_TRAITS, so a player gets 3 to 7 minor traits.
            var minorTraitAmount = UnityEngine.Random.Range(MIN_MINOR_TRAITS, MAX_MINOR_TRAITS);
            for (int i = 0; i < minorTraitAmount; i++)
            {
                var minorTrait = CollectionRandomizer.Random(minors);
                minors.Remove(minorTrait);
                myTraits.Add(minorTrait);
            }
            return myTraits;
        }

    }
}
