/*
 * Applies a stat change after a successful event. Success means the event's args are
 * ProcessableMatchEventArgs whose Quality is at least Difficulty. The rule also applies only when
 * the event type matches and the player's own position equals InPosition. Stat selects the target:
 * the player, the player's team, or the opposing team.
 */
using System;

namespace Assets.Scripts.Models.Match.Events
{
    [Serializable]
    public class OutcomeInfluencer
    {
        public string EventType;
        public int Value;
        public Position InPosition;
        public string Stat;

        public void Influence(MatchEvent evt, MatchPlayer player, IMatch match)
        {
            ProcessableMatchEventArgs args = evt.Args as ProcessableMatchEventArgs;
            if (args == null || !args.Success)
                return; //do nothing if the arg type doesnt carry the outcome...

            // This uses player.Position, unlike EventChanceInfluencer, which is matched against
            // the phase of play.
            if (evt.EventType != EventType || player.Position != InPosition)
                return; //no influence...
            switch (Stat)
            {
                case "Energy":
                    player.Player.Energy += this.Value;
                    break;
                case "Momentum":
                    player.Team.Momentum += Value;
                    break;
                case "Banter":
                    player.BanterLevel += Value;
                    break;
                case "Team_Banter":
                    foreach (var p in player.Team.PlayersOnField)
                        p.BanterLevel += Value;
                    break;
                case "Team_Energy":
                    foreach (var p in player.Team.PlayersOnField)
                        p.Player.Energy += Value;
                    break;
                case "Opposition_Banter":
                    // The opponent is found by comparing references with HomeTeam. Opposition
                    // cases subtract Value, so for example a Value of 5 lowers an opponent's
                    // momentum from 20 to 15.
                    var opponents = (match.HomeTeam == player.Team ? match.AwayTeam : match.HomeTeam);
                    foreach (var p in opponents.PlayersOnField)
                        p.BanterLevel -= Value;
                    break;
                case "Opposition_Momentum":
                    var opponent = (match.HomeTeam == player.Team ? match.AwayTeam : match.HomeTeam);
                    opponent.Momentum -= Value;
                    break;
                default:
                    // An unknown Stat throws only after the success, type and position checks have
                    // all passed.
                    throw new NotImplementedException();
                   
            }
        }
    }
}
