/*
 * Row type for an occupation whose name is unique. SQLite assigns the ID on insert.
 */
using SQLite;

namespace Assets.Scripts.Database
{
    public class Occupation
    {
        public Occupation() { }

        [PrimaryKey, AutoIncrement, Unique]
        public int ID { get; set; }

        [Unique]
        public string Name { get; set; }
    }
}
