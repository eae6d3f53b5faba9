/*
 * Stores a trophy name together with an optional ID for itself and an optional ID for the team
 * that holds it.
 */
using Assets.Scripts.Database.SaveGame;

namespace Assets.Scripts.Models
{
    public class Trophy: IModel
    {
        public int? ID { get; set; }

        public int? TeamID { get; set; }

        public string Name { get; set; }    
    }
}
