using SQLite4Unity3d;

namespace Assets.Scripts.Database
{
    public class Occupation
    {
        public Occupation() { }

        [PrimaryKey, AutoIncrement, Unique]
        public int ID { get; private set; }

        [Unique]
        public string Name { get; private set; }
    }
}
