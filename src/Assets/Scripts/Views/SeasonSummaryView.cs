/*
 * Shows the user's end-of-season summary: position, coin reward, chairman's message and final
 * table. The constructor computes the position and the promoted, relegated, won and game-over
 * flags once. The icon, the message and the reward are all read from those flags.
 */
using Assets.Scripts.Models;
using Assets.Scripts.ViewComponents;
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Helpers;
using Assets.Scripts.Database.SaveGame;
using Assets.Scripts.Models.Competition;
using Assets.Scripts.Config;
using Assets.Scripts.Views;
using Assets.Scripts.ViewComponents.Common;
using Assets.Scripts.Database;
using System.Linq;
using Assets.Scripts.ViewComponents.LeagueTable;

public class SeasonSummaryView : BaseView
{
    public IconController icons;
    public Text leaguePositionText;
    public Text rewardsAmount;
    public Text chairmansMessageText;
    public LeagueTableView leagueTableView;
    public Button nextSeasonButton;
}

public class SeasonSummaryViewController : BaseViewController<SeasonSummaryView>
{
    private List<Team> topTeams, bottomTeams;

    private bool wasRelegated, wasPromoted, hasWonLeague, gameOver;
    private int leaguePosition;
    private SaveGameData save = SaveGameData.Instance;
    private Team userTeam;
    private Division division;

    public SeasonSummaryViewController(Action onComplete, Action handleGameOver)
    {
        userTeam = save.User.Team;
        division = userTeam.Division;
        // FindIndex is zero-based, so adding one gives the position. The user's team must be in
        // the table, or GetReward indexes at -1.
        leaguePosition = division.Table.OrderedTeamRecords.FindIndex(t => t.Team == userTeam) + 1;

        topTeams = FixtureHelper.GetTopTeams(division);
        bottomTeams = FixtureHelper.GetBottomTeams(division);
        wasRelegated = bottomTeams.Contains(userTeam);
        // Tier 1 is excluded, so a top finish there never sets wasPromoted.
        wasPromoted = topTeams.Contains(userTeam) && division.Tier > 1;
        hasWonLeague = leaguePosition == 1;
        // The game ends only on relegation from the tier numbered GameConstants.DIVISION_COUNT.
        gameOver = wasRelegated && division.Tier == GameConstants.DIVISION_COUNT;


        var reward = this.GetReward();

        View.icons.Clear();
        View.icons.Activate(this.GetLeaguePositionIcon());

        View.leaguePositionText.text = Ordinal.AsOrdinal(this.leaguePosition);
        View.rewardsAmount.text = string.Empty + reward;
        View.chairmansMessageText.text = GetChairmansMessage();
        View.leagueTableView.Setup(division);
        // On game over no coins are added. Otherwise the reward is recomputed and added before
        // onComplete runs.
        View.nextSeasonButton.onClick.AddListener(() => 
        {
            (this.gameOver ? handleGameOver : new Action(()=>
            {
                save.User.AddCoins(this.GetReward());
                onComplete();
            }))();
        });
    }

    /// <summary>
    /// Checked in priority order. The lower-half test uses integer division: with 10 teams, 6th
    /// gives "mid-bottom" and 5th gives no icon.
    /// </summary>
    private string GetLeaguePositionIcon()
    {
        if (hasWonLeague)
            return "won";
        else if (wasPromoted)
            return "mid-top";
        else if (wasRelegated)
            return "relegated";
        else if (leaguePosition > division.Teams.Count / 2)
            return "mid-bottom";
        else
            return string.Empty;
    }

    /// <summary>
    /// Later checks overwrite earlier ones, so relegated beats promotion, which beats
    /// won_top_league.
    /// </summary>
    private string GetChairmansMessage()
    {
        var type = "standard_season";
        if (hasWonLeague) type = "won_top_league";
        if (wasPromoted) type = "promotion";
        if (wasRelegated) type = "relegated";

        var text = ContentGenerator.Instance.GetGameText().Where(x => x.Type == type).Random();
        return text.Body;
    }

    public int GetReward()
    {
        // Both arrays are zero-based. For example, 3rd in tier 2 reads LEAGUE_POSITION_REWARDS[2]
        // × LEAGUE_POSITION_REWARDS_DIVISION_SCALE[1].
        var baseReward = GameConstants.LEAGUE_POSITION_REWARDS[leaguePosition - 1];
        return baseReward * GameConstants.LEAGUE_POSITION_REWARDS_DIVISION_SCALE[division.Tier - 1];
    }

    protected override string ViewResourcePath
    {
        get { return "SeasonSummaryView"; }
    }
}
