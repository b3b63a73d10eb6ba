using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J21 monthly-member gift, J23 daily missions, J24 activity chests, J25 achievements, J26 mail,
/// J28 nickname, J44 lucky draw, J45 recommended bear and pet, J46 in-level award box, J47 guide.
/// </summary>
public class LobbyTests2 : GameTest
{
    public LobbyTests2()
    {
        FreshGameStatics();
    }

    // ---- J21 ----

    [Fact]
    public void J21_MonthlyMemberFreeGiftIsPaidAndMarked()
    {
        StartGame();
        RunToLobby();
        SDKControl._Instance.successCallBack(12); // the test's own paid monthly card
        int gold = GameBean.player_gold, diamond = GameBean.player_diamond;
        int prop0 = GameBean.player_propNum[0], prop2 = GameBean.player_propNum[2];
        GameBean.baoyueLingqu = 0; // a new day (LoginControl.loginDay)

        Shop.Instance.openBaoyuejiangliPanel();
        Shop.Instance.mianfeilingquBaoyuejiangli();
        Assert.Contains("领取成功！", Prompts());
        EngineLoop.Run(100);

        Assert.Equal(gold + 1000, GameBean.player_gold);
        Assert.Equal(diamond + 100, GameBean.player_diamond);
        Assert.Equal(prop0 + 5, GameBean.player_propNum[0]);
        Assert.Equal(prop2 + 10, GameBean.player_propNum[2]);
        Assert.Equal(1, GameBean.baoyueLingqu);
        Assert.Contains("\"baoyueLingqu\":\"1\"", Save());
        Assert.False(Shop.Instance.baoyuejiangliPanel.activeSelf);
        Assert.True(UIActivity.Instance.p_paihang.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J23 ----

    [Fact]
    public void J23_FinishedDailyMissionIsClaimedForGoldAndActivity()
    {
        StartGame();
        RunToLobby();
        int i = TodayMissionPayingGold();
        DataDayMission mission = GameData.ToDayMissions[i];
        for (int n = 0; n < mission.targetNum; n++)
        {
            GameDataController.s_gameDataController.AddDayMission(mission.type, 1);
        }
        Assert.Equal(1, GameBean.beanDayMission[i].state);
        Assert.Equal(mission.name, AchievementTaskPrompt.Instance.t_desc.text);

        OpenTasksAndAchievements();
        int gold = GameBean.player_gold;
        MissionRow(mission).GetComponentInChildren<ItemRenwuGetBtn>().clickAndGetRenwuReward();
        EngineLoop.Run(60);

        Assert.Equal(2, GameBean.beanDayMission[i].state);
        Assert.Equal(gold + int.Parse(mission.rwardNum[0]), GameBean.player_gold);
        Assert.Equal(int.Parse(mission.rwardNum[1]), GameBean.player_huoyue);
        Assert.Contains("\"player_huoyue\":\"" + GameBean.player_huoyue + "\"", Save());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J23_UnfinishedMissionPaysNothingAndSendsThePlayerToTheMap()
    {
        StartGame();
        RunToLobby();
        int i = TodayMissionPayingGold();
        DataDayMission mission = GameData.ToDayMissions[i];
        OpenTasksAndAchievements();
        int gold = GameBean.player_gold;

        MissionRow(mission).GetComponentInChildren<ItemRenwuGetBtn>().clickAndGetRenwuReward();
        EngineLoop.Run(60);

        Assert.Equal(0, GameBean.beanDayMission[i].state);
        Assert.Equal(gold, GameBean.player_gold);
        Assert.Equal(0, GameBean.player_huoyue);
        Assert.False(LobbyUIController.s_lobbyUIController.chengjiuUI.activeSelf);
        if (mission.gotoUiId == 0)
        {
            Assert.True(LobbyUIController.s_lobbyUIController.selectLevelUI.activeSelf);
        }
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J24 ----

    [Fact]
    public void J24_ReachedActivityChestOpensOnceAndAChestNotReachedOnlyShowsItsRewards()
    {
        StartGame();
        RunToLobby();
        GameBean.player_huoyue = GameData.Data_ActiveValue[0].activeValue; // points of today's claimed missions
        OpenTasksAndAchievements();
        Assert.Equal(1, GameBean.player_huoyueState[0]);
        DayMissionController missions = DayMissionController.s_dayMissionController;
        int gold = GameBean.player_gold, diamond = GameBean.player_diamond;

        // Not reached: the tip shows, nothing is paid.
        missions.OpenActiveValRwardTips(missions.m_activeBtn[1].gameObject);
        EngineLoop.Run(60);
        Assert.True(missions.m_activeValRewardTips.activeSelf);
        Assert.Equal(0, GameBean.player_huoyueState[1]);
        Assert.Equal(gold, GameBean.player_gold);
        missions.CloseActiveValRewarTips();

        missions.OpenActiveValRwardTips(missions.m_activeBtn[0].gameObject);
        EngineLoop.Run(60);

        DataActiveValue chest = GameData.Data_ActiveValue[0];
        Assert.Equal(2, GameBean.player_huoyueState[0]);
        Assert.Equal(gold + chest.awardNum[0], GameBean.player_gold);
        Assert.Equal(diamond + chest.awardNum[1], GameBean.player_diamond);
        Assert.Contains("\"player_huoyueState\":\"2_0_0_0_0\"", Save());
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- helpers ----

    /// <summary>
    /// A test starts as a fresh process would: the game's statics that a run changes (the player
    /// record in GameBean, and BearMainController.isFirstInGame, which makes a second start skip
    /// the lobby-map loading step and never finish loading) are back at their declared values.
    /// </summary>
    static void FreshGameStatics()
    {
        BearMainController.isFirstInGame = 0;
        menuMapController.isFirstInGame = 0;
        GameBean.nickName = "玩家";
        GameBean.player_gold = 0;
        GameBean.player_diamond = 0;
        GameBean.player_power = 10;
        GameBean.player_powerMax = 10;
        GameBean.zhangIndex = 0;
        GameBean.guanIndex = 0;
        GameBean.player_selectPlayerID = 0;
        GameBean.player_selectPetID = 0;
        GameBean.player_loginCount = 0;
        GameBean.player_lastLoginTime = string.Empty;
        GameBean.player_huoyue = 0;
        GameBean.player_huoyueState = new int[5];
        GameBean.player_isCurrentGameFirstlogin = 0;
        GameBean.player_isFirstLogin = 0;
        GameBean.beanZhang = new List<BeanZhang>();
        GameBean.beanChengjiu = new List<BeanChengjiu>();
        GameBean.beanDayMission = new List<BeanDayMission>();
        GameBean.beanCollect = new List<BeanCollect>();
        GameBean.player_emailList = new List<Email>();
        GameBean.alreadyRewardEmailList = new List<int>();
        GameBean.alreadyRead = new List<int>();
        GameBean.player_buyPowerCount = 0;
        GameBean.player_buyGoldCount = 0;
        GameBean.player_isBuyBear3 = 0;
        GameBean.payXinshoulibao = 0;
        GameBean.payYuekalibao = 0;
        GameBean.isReward = 0;
        GameBean.awardBoxState = new int[48];
        GameBean.curGuideId = 0;
        GameBean.baoyueLingqu = 1;
        GameBean.getYueka_Time = string.Empty;
    }

    static string Save()
    {
        return PlayerPrefs.GetString("localbean");
    }

    /// <summary>Texts of the prompts on screen (PromptOptionInfomationController.ShowPromptText).</summary>
    static List<string> Prompts()
    {
        List<string> texts = new List<string>();
        Transform parent = BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.transform.GetChild(0);
        foreach (PromptItem item in parent.GetComponentsInChildren<PromptItem>())
        {
            texts.Add(item.m_description.text);
        }
        return texts;
    }

    /// <summary>The menu's task/achievement button, then frames until the screen is up.</summary>
    static void OpenTasksAndAchievements()
    {
        LobbyUIController.s_lobbyUIController.OpenChengjiu();
        Assert.True(EngineLoop.RunUntil(() => LobbyUIController.s_lobbyUIController.chengjiuUI.activeSelf, 200));
    }

    static int TodayMissionPayingGold()
    {
        for (int i = 0; i < GameData.ToDayMissions.Count; i++)
        {
            if (GameData.ToDayMissions[i].rwardType[0] == "0")
            {
                return i;
            }
        }
        throw new Xunit.Sdk.XunitException("no mission of today pays gold");
    }

    static ItemRenwuControl MissionRow(DataDayMission mission)
    {
        foreach (ItemRenwuControl row in LobbyUIController.s_lobbyUIController.renwuContent.GetComponentsInChildren<ItemRenwuControl>())
        {
            if (row.t_infor.text == mission.infor)
            {
                return row;
            }
        }
        throw new Xunit.Sdk.XunitException("no row for " + mission.infor);
    }
}
