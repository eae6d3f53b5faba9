/*
 * A match between a home and away team, carried as calendar event arguments, holding the score and
 * whether it has been played. The helpers read the result from one team's side, or from the user's
 * team found through the SaveGameData singleton.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Competition;

namespace Assets.Scripts.Models.Calendar.Events
{
    public class Fixture : ICalendarEventArgs, IModel
    {
        public Fixture()
        {

        }

        public int? ID { get; set; }
        public CalendarEvent CalendarEvent { get; set; }
        public Team HomeTeam { get; set; }
        public Team AwayTeam { get; set; }
        public ICompetition Competition { get; set; }
        public MatchType CompetitionType { get; set; }

        public int AwayGoals { get; set; }
        public int HomeGoals { get; set; }
        public bool HasBeenPlayed { get; set; }

        public bool InvolvesUser
        {
            get
            {
                // Compares both slots with == against the save game's user team, so it is true
                // when the user plays either home or away.
                return AwayTeam == GenericSingleton<SaveGameData>.Instance.User.Team || HomeTeam == GenericSingleton<SaveGameData>.Instance.User.Team;
            }
        }

        public bool InvolvesTeam(Team team)
        {
            return team == AwayTeam || team == HomeTeam;
        }

        public string ResultFor(Team team)
        {
            // Any team that is not HomeTeam is read as the away side, even one not in the fixture.
            // Example: HomeGoals 2, AwayGoals 1 gives "W" for the home team and "L" for every
            // other team.
            int goalsFor = (team == HomeTeam ? HomeGoals : AwayGoals);
            int goalsAgainst = (team == HomeTeam ? AwayGoals : HomeGoals);

            if (goalsFor > goalsAgainst)
            {
                return "W";
            }
            else if (goalsFor < goalsAgainst)
            {
                return "L";
            }
            return "D";
        }

        public int GetUserGoals()
        {
            if (!InvolvesUser)
            {
                // Throws when the user team is in neither slot, so callers should check
                // InvolvesUser first.
                throw new System.Exception("This fixture doesn't involve the user team");
            }
            Team userTeam = GenericSingleton<SaveGameData>.Instance.User.Team;
            return HomeTeam == userTeam ? HomeGoals : AwayGoals;
        }

        public int GetUserOpponentGoals()
        {
            if (!InvolvesUser)
            {
                throw new System.Exception("This fixture doesn't involve the user team");
            }
            Team userTeam = GenericSingleton<SaveGameData>.Instance.User.Team;
            // The inverted test picks the side that is not the user's, returning the opponent's
            // goals.
            return HomeTeam != userTeam ? HomeGoals : AwayGoals;
        }

        public string GetScoreAsString()
        {
            // Home goals come first, e.g. 2 and 1 gives "2 - 1".
            return HomeGoals + " - " + AwayGoals;
        }
    }
}
