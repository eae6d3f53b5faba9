/*
 * Row type for an injury with a unique name and two required integer fields. SQLite assigns the ID
 * on insert.
 */
using Assets.Scripts.Models;
using SQLite;

namespace Assets.Scripts.Database
{
    public class Injury
    {
        public Injury()
        {
        }

        [PrimaryKey, AutoIncrement, Unique, NotNull]
        public int ID { get; set; }

        [Unique, NotNull]
        public string Name { get; set; }

        [NotNull]
        public int Length { get; set; }

        [NotNull]
        public int MatchInjury { get; set; }
    }
}
