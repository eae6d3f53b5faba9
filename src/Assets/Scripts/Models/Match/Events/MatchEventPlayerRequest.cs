using System.Linq;

namespace Assets.Scripts.Models.Match.Events
{
    /// <summary>
    /// All flags default to false: the attacking team, the goalkeepers, and not the parent's
    /// primary player.
    /// </summary>
    public class MatchEventPlayerRequest
    {
        /// <summary>
        /// Represents arguments for making a request for a match player.
        /// </summary>
        public MatchEventPlayerRequest()
        {

        }
        /// <summary>
        /// whether to draw from the defending team (team the attack is currently focused on,)
        /// ref_nb: in the future there might be another "selected team" though so were going to use two words.
        /// </summary>
        public bool DefendingTeam { get; set; }
        /// <summary>
        /// whether to draw from the outfield or the goalkeepers.
        /// </summary>
        public bool Outfield { get; set; }

        /// <summary>
        /// whether to use the parent events primary player
        /// </summary>
        public bool UseParentEventPrimaryPlayer { get; set; }
    }
}
