using Assets.Scripts.Models;
using SQLite4Unity3d;

namespace Assets.Scripts.Database
{
    public class Injury
    {
        public Injury()
        {
        }

        [PrimaryKey, AutoIncrement, Unique, NotNull]
        public int ID { get; private set; }

        [Unique, NotNull]
        public string Name { get; private set; }

        [NotNull]
        public int Length { get; set; }

        [NotNull]
        public int MatchInjury { get; private set; }
    }
}
