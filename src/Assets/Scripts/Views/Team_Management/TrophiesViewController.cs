/*
 * Opens the trophies view for one team, with the team name as the title. The list holds the names
 * of saved trophies whose TeamID equals the team's ID, one per line, and the empty text shows only
 * when none match.
 */
using System.Linq;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models;

namespace Assets.Scripts.Views
{
    public class TrophiesViewController : BaseViewController<TrophiesView>
    {
        public TrophiesViewController(Team team)
        {
            View.close.onClick.AddListener(Close);

            var trophies = GenericSingleton<SaveGameData>.Instance.Trophies.AllModels
                .Where(t => t.TeamID == team.ID)
                .Select(t => t.Name)
                .ToArray();

            View.title.text = team.Name;
            View.trophiesText.text = string.Join("\n", trophies);
            View.emptyText.gameObject.SetActive(trophies.Length == 0);
        }

        protected override string ViewResourcePath
        {
            get { return "TrophiesView"; }
        }
    }
}
