/*
 * Row type for a premade team with a name. SQLite assigns the ID on insert.
 */
using SQLite;

namespace Assets.Scripts.Database
{
    public class PremadeTeam
    {
        public PremadeTeam()
        {
        }

        [PrimaryKey, AutoIncrement, Unique]
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
