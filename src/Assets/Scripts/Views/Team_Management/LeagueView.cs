/*
 * Unity references for the league screen: a title, a league table prefab and its scroll parent,
 * close, fixtures and trophies buttons, and the pagination control.
 */
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Helpers;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Models.Competition;
using Assets.Scripts.ViewComponents.Common;
using Assets.Scripts.ViewComponents.LeagueTable;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class LeagueView : BaseView {
        public Text title;
        public LeagueTableView leaguePrefab;
        public RectTransform scrollParent;
        public Button close;
        public Button viewFixtures;
        public Button torphies;
        public PaginationController pagination;
    }
}
