using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>J1 the opening story, J2 boot to the lobby with the save, J3 the daily login reward,
/// J4 power regained while the game was closed.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void J1_FirstLaunchPlaysTheStoryAndSkippingItStartsLoading()
    {
        BearMainController main = StartGame();

        Assert.NotNull(main.m_CGPanel);
        Assert.False(main.loadingUiController.LoadinGameObject.activeSelf);

        EngineLoop.Run(200); // the skip button shows after 2.5 s
        CGController.Instance.m_skinBtn.onClick.Invoke();

        Assert.Equal(1, GameBean.player_isFirstLogin);
        Assert.True(main.loadingUiController.LoadinGameObject.activeSelf);
    }

    [Fact]
    public void J1_WithASaveThereIsNoStoryAndLoadingStartsAtOnce()
    {
        PlayerPrefs.SetString("localbean", "{}");
        BearMainController main = StartGame();

        Assert.Null(main.m_CGPanel);
        Assert.True(main.loadingUiController.LoadinGameObject.activeSelf);
    }

    [Fact]
    public void J2_BootBuildsTheDefaultPlayerAndASecondStartReadsTheSaveBack()
    {
        StartGame();
        RunToLobby();

        Assert.Equal(new[] { 0, -1, -1, -1, -1 }, GameBean.player_Lv);
        Assert.Equal(new[] { 2, 2, 2 }, GameBean.player_propNum);
        Assert.Equal(4, GameBean.beanZhang.Count); // one per zhangBase row
        Assert.Empty(EngineLoop.Exceptions);

        GameBean.player_gold = 123;
        StopGame(); // the game saves as it is closed
        Assert.Contains("\"player_gold\":\"123\"", PlayerPrefs.GetString("localbean"));

        StartGame();
        RunToLobby();

        Assert.Equal(123, GameBean.player_gold);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J3_ANewDayOffersTheNextDaysLoginReward()
    {
        StartGame();
        RunToLobby();
        Assert.True(At(LobbyRoot, "Login/panel/day0/todayMark").activeSelf);

        Press(LobbyRoot, "Login/panel/claim"); // day 1: 100 gold, added directly and again as a reward

        Assert.Equal(200, GameBean.player_gold);
        Assert.False(At(LobbyRoot, "Login/panel").activeSelf);
        GameBean.player_lastLoginTime = DateTime.Now.AddDays(-1).ToString(); // claimed yesterday
        StopGame();
        StartGame();
        RunToLobby();

        Assert.Equal(1, GameBean.player_loginCount);
        Assert.True(At(LobbyRoot, "Login/panel/day0/claimed").activeSelf);
        Assert.True(At(LobbyRoot, "Login/panel/day1/todayMark").activeSelf);
        Press(LobbyRoot, "Login/panel/claim"); // day 2: 200 gold, twice
        Assert.Equal(600, GameBean.player_gold);
        Assert.Contains("\"player_gold\":\"600\"", Save);

        GameBean.player_lastLoginTime = DateTime.Now.Date.AddSeconds(-1).ToString(); // claimed late last night, under 24 hours ago
        StopGame();
        StartGame();
        RunToLobby();
        Assert.Equal(2, GameBean.player_loginCount);
        Assert.True(At(LobbyRoot, "Login/panel/day2/todayMark").activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J3_ARestartOnTheSameDayOffersNothing()
    {
        StartGame();
        RunToLobby();
        Press(LobbyRoot, "Login/panel/claim");
        StopGame();
        StartGame();
        RunToLobby();

        Assert.Equal(0, GameBean.isReward);
        Assert.False(At(LobbyRoot, "Login/panel").activeSelf);
        Assert.Equal(200, GameBean.player_gold);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J4_PowerComesBackForTheTimeTheGameWasClosedButNotAboveTheMaximum()
    {
        StartGame();
        RunToLobby();
        Assert.Equal(10, GameBean.player_power); // the saved due time is long past, but power is full

        GameBean.player_power = 0;
        GameBean.setUsePowerTimer(); // as after spending: the next point in 300 s
        StopGame();
        MoveSavedPowerDueTime(-1000); // closed for 1000 s: the next point was due 700 s ago
        StartGame();
        RunToLobby();

        Assert.Equal(3, GameBean.player_power);
        Assert.True(GameBean.isPowerDate);
        Assert.Contains("\"player_power\":\"3\"", PlayerPrefs.GetString("localbean"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    /// <summary>Time passing while the game is closed: the saved due time of the next power point moves.</summary>
    static void MoveSavedPowerDueTime(int seconds)
    {
        string bean = Regex.Replace(PlayerPrefs.GetString("localbean"), "\"powerDate\":\"(\\d+)\"",
            m => "\"powerDate\":\"" + (long.Parse(m.Groups[1].Value) + seconds * TimeSpan.TicksPerSecond) + "\"");
        PlayerPrefs.SetString("localbean", bean);
        PlayerPrefs.Save();
    }
}
