using SQLite4Unity3d;

namespace Assets.Scripts.Database
{
    public class PremadeTeam
    {
        public PremadeTeam()
        {
        }

        [PrimaryKey, AutoIncrement, Unique]
        public int ID { get; private set; }

        public string Name { get; private set; }
    }
}
