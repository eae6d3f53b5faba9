using SQLite4Unity3d;

namespace Assets.Scripts.Database
{
    public class PremadePlayer
    {
        public PremadePlayer()
        {
        }

        [PrimaryKey, AutoIncrement, Unique]
        public int ID { get; private set; }

        public string FirstName { get; private set; }

        public string LastName { get; private set; }

        public int Template { get; private set; }

        public string Occupation { get; private set; }

        public int Age { get; private set; }

        public string Nickname { get; private set; }

        public int TeamID { get; private set; }
    }
}
