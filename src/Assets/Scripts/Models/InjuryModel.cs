/*
 * SQLite row for an injury: ID is the primary key, and it holds a player ID, a name and a count of
 * days left.
 */
using Assets.Scripts.Database.SaveGame;
using SQLite;

namespace Assets.Scripts.Models
{
    public class InjuryModel : IModel
    {
        public InjuryModel()
        {
        }

        [PrimaryKey]
        public int? ID { get; set; }
        public int? PlayerID {get;set;}
        public int DaysLeft { get; set; }
        public string Name { get; set; }
    }
}
