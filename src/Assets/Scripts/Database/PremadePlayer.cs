/*
 * Row type for a ready-made player with a name, occupation, age and nickname, plus integer
 * template and team fields. SQLite assigns the ID on insert.
 */
using SQLite;

namespace Assets.Scripts.Database
{
    public class PremadePlayer
    {
        public PremadePlayer()
        {
        }

        [PrimaryKey, AutoIncrement, Unique]
        public int ID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public int Template { get; set; }

        public string Occupation { get; set; }

        public int Age { get; set; }

        public string Nickname { get; set; }

        public int TeamID { get; set; }
    }
}
