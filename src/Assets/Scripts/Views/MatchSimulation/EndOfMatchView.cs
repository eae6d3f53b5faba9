/*
 * Holds the Unity UI references for the screen shown after a match. These are the two team names
 * and scores with their backgrounds, a result line, a top player panel, the match stats view, a
 * continue button and a coin reward display.
 */
using Assets.Scripts.Database;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Calendar.Events;
using Assets.Scripts.Models.Match.Events;
using Assets.Scripts.ViewComponents.MatchComponents;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class EndOfMatchView : BaseView
    {
        //score
        public Text homeName;
        public Text homeScore;
        public Text awayName;
        public Text awayScore;

        public Image homeBG;
        public Image awayBG;
        public Image topPlayerBG;

        public Text result;

        public Text playerName;

        public LiveMatchPlayerInfo topPlayer;

        public MatchStatsLiveView matchStats;

        public Button continueBtn;

        public Text coinReward;

        public GameObject coinContainer;
    }
}
