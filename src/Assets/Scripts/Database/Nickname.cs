/*
 * Decides whether a nickname row fits a player and builds nicknames from initials. A row's Type
 * selects which player property to test, Operator and Parameter define the test, and Link names
 * the stat for stat rules.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Models;

namespace Assets.Scripts.Database
{
    public class Nickname
    {
        public Nickname()
        {
        }

        public string Name { get; set; }
        public string Type { get; set; }
        public string Link { get; set; }
        public string Parameter { get; set; }
        public string Operator { get; set; }

        public bool CanBeGivenTo(Player p)
        {
            // Example: Type Stat, Link Shooting, Operator ">" and Parameter "80" pass when the
            // player's Shooting base value exceeds 80. Unrecognized types always pass.
            switch (this.Type)
            {
                case "FirstName": return this.Match(p.FirstName);
                case "LastName": return this.Match(p.LastName);
                case "Occupation": return this.Match(p.Occupation);
                case "Stat": return this.Match(p.Stats[this.Link].BaseValue);
                case "Trait": return this.CheckTraits(p);
                default: return true;
            }
        }

        private bool Match(object input)
        {
            // The equality operators cast the input to string and the comparison operators cast it
            // to int. Contains works on ToString. An unknown operator never matches.
            switch (this.Operator)
            {
                case "==": return (string)input == this.Parameter;
                case "!=": return (string)input != this.Parameter;
                case ">": return (int)input > int.Parse(this.Parameter);
                case "<": return (int)input < int.Parse(this.Parameter);
                case "Contains": return input.ToString().Contains(this.Parameter);
                default: return false;
            }
        }

        /// <summary>
        /// Operator is ignored here; the parameter must exactly equal a major trait name or a minor
        /// trait text.
        /// </summary>
        private bool CheckTraits(Player p)
        {
            return p.MajorTraits.Any(t => t.Name == this.Parameter) || 
                p.MinorTraits.Any(t => t.Text == this.Parameter);
        }

        /// <summary>
        /// Both names must be non-empty. For Alex Brown the result is AB, A-Dog, B-Dog, A-Man,
        /// B-Man.
        /// </summary>
        public static List<string> GetNameBasedNicknames(string firstName, string lastName)
        {
            List<string> nicknames = new List<string>();

            char firstInitial = firstName[0];
            char lastInitial = lastName[0];

            nicknames.Add("" + firstInitial + lastInitial);

            string[] prefixes = new string[]{
                "Dog","Man"
            };

            foreach (var prefix in prefixes)
            {
                nicknames.Add(firstInitial + "-" + prefix);
                nicknames.Add(lastInitial + "-" + prefix);
            }

            return nicknames;
        }
    }
}
