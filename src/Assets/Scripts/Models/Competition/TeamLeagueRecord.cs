/*
 * One team's running totals in a league table; Points and GoalDifference are derived from them on
 * every read.
 */
namespace Assets.Scripts.Models.Competition
{
public class TeamLeagueRecord {
    public TeamLeagueRecord() {

    }
    public Team Team { get; set; }
    public int GamesPlayed { get; set; }
    public int Wins { get; set; }
    public int Draws { get; set; }
    public int Defeats { get; set; }
    public int Points { 
            get {
                // Three points per win and one per draw: 5 wins and 2 draws give 17.
                return (Wins * 3) + Draws;
            }
        }
    public int GoalsFor { get; set; }
        public int GoalsAgainst { get; set; }
        public int GoalDifference
        {
            get
            {
                return GoalsFor - GoalsAgainst;
            }
        }

    public override string ToString()
    {
        // Team must be set, or reading its Name throws.
        return Team.Name + ":  " + "P: " + GamesPlayed + " W: " + Wins + " D: " + Draws + " L: " + Defeats + " GF: " + GoalsFor + " GA: " + GoalsAgainst + " GD: " + GoalDifference + " Pts: " + Points;
    }
}
}
