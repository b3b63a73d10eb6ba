using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// J21 monthly-member gift, J23 daily missions, J24 activity chests, J25 achievements, J26 mail,
/// J28 nickname, J47 guide.
/// </summary>
public class LobbyTests2 : GameTest
{
    // ---- J21 ----

    [Fact]
    public void J21_MonthlyMemberFreeGiftIsPaidAndMarked()
    {
        StartGame();
        RunToLobby();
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

    // ---- J25 ----

    [Fact]
    public void J25_AchievementIsEarnedAtItsTargetAndClaimed()
    {
        StartGame();
        RunToLobby();
        DataChengjiu achievement = GameData.DATA_Chengjiu[0];
        GameDataController.s_gameDataController.AddChengjiu(achievement.type, achievement.num - 1);
        Assert.Equal(0, GameBean.beanChengjiu[0].state); // one short of the target: not earned
        GameDataController.s_gameDataController.AddChengjiu(achievement.type, 1);
        Assert.Equal(1, GameBean.beanChengjiu[0].state);
        Assert.Equal(achievement.name, AchievementTaskPrompt.Instance.t_desc.text);

        OpenTasksAndAchievements();
        int diamond = GameBean.player_diamond;
        AchievementRow(achievement).GetReward();

        Assert.Equal(2, GameBean.beanChengjiu[0].state);
        Assert.Equal(diamond + achievement.awardNum, GameBean.player_diamond); // awardType 1: diamonds
        Assert.Contains("\"player_diamond\":\"" + GameBean.player_diamond + "\"", Save());
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J26 ----

    [Fact]
    public void J26_MailAttachmentIsClaimedOnceAndAPlainMailIsOnlyMarkedRead()
    {
        StartGame();
        RunToLobby();
        Email plain = new Email { ID = 6, Title = "notice" };
        Email gift = new Email { ID = 7, Title = "gift" };
        gift.FujieList.Add(new EmailFujian(0, 50));
        GameBean.player_emailList.Add(plain); // the mailbox as the server fills it
        GameBean.player_emailList.Add(gift);
        EmailListItem plainRow = MailRow(plain);
        EmailListItem giftRow = MailRow(gift);
        EmailShowPanel panel = About.s_about.m_emailShowPanel;
        int gold = GameBean.player_gold;

        plainRow.OpenEmailDescription();
        Assert.Equal("notice", panel.m_title.text);
        panel.Rward();
        Assert.Contains(6, GameBean.alreadyRead);
        Assert.Contains(plain, GameBean.player_emailList);
        Assert.Equal(gold, GameBean.player_gold);

        giftRow.OpenEmailDescription();
        Assert.True(panel.m_rwardType[0].gameObject.activeSelf);
        panel.Rward();

        Assert.Equal(gold + 100, GameBean.player_gold); // RwardWithTypeID and Rward's own add: 50 twice
        Assert.DoesNotContain(gift, GameBean.player_emailList);
        Assert.Contains(7, GameBean.alreadyRewardEmailList);
        Assert.Equal("7", PlayerPrefs.GetString("alreadyEmail"));
        Assert.False(About.s_about.m_emailDescriptionPanel.activeSelf);
        Assert.False(giftRow.gameObject.activeSelf); // back in the pool
        Assert.True(plainRow.gameObject.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J28 ----

    [Fact]
    public void J28_NicknameIsChangedAndEmptyOrSensitiveNamesAreRefused()
    {
        StartGame();
        RunToLobby();
        UIActivity activity = UIActivity.Instance;
        activity.openPaihang();
        string name = GameBean.nickName;

        activity.t_mName.text = "";
        activity.changeName();
        Assert.Contains("名字不能为空！", Prompts());
        activity.t_mName.text = "x" + GameData.dataMinGanCi[0] + "x";
        activity.changeName();
        Assert.Contains("存在敏感字不能使用，请修改！", Prompts());
        Assert.Equal(name, GameBean.nickName);

        activity.t_mName.text = "Tom";
        activity.changeName();

        Assert.Equal("Tom", GameBean.nickName);
        Assert.Contains("\"nickName\":\"Tom\"", Save());
        Assert.Contains("昵称修改成功！", Prompts());
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J47 ----

    [Fact]
    public void J47_BeginnerGuideTalksThenMovesToTheNextGuide()
    {
        StartGame();
        RunToLobby();
        GuideController guide = GuideController.Instance;
        guide.isGuide = true; // the guide switch of the lobby's guide object
        string[] talks = GameData.Data_GuideTalk[0].talks;

        guide.OpenGuide(1); // not the player's current guide: nothing opens
        Assert.False(guide.guidePanel.activeSelf);
        Assert.Equal(0, GameBean.curGuideId);

        guide.OpenGuide(0);
        EngineLoop.Run(60);
        Assert.True(guide.guidePanel.activeSelf);
        Assert.Equal(talks[0], guide.talkDescription.text);
        for (int i = 1; i < talks.Length; i++)
        {
            guide.NextStep();
            EngineLoop.Run(60);
            Assert.Equal(talks[i], guide.talkDescription.text);
        }
        guide.NextStep();

        Assert.Equal(1, GameBean.curGuideId);
        Assert.False(guide.guidePanel.activeSelf);
        Assert.Contains("\"curGuideId\":\"1\"", Save());
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- helpers ----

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

    /// <summary>The menu's task/achievement button (the 3D lobby turns to it), then frames until the screen is up.</summary>
    static void OpenTasksAndAchievements()
    {
        menuMapController.s_menuMapContrl.showChengjiuUI();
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

    static ItemChengjiuControl AchievementRow(DataChengjiu achievement)
    {
        foreach (ItemChengjiuControl row in LobbyUIController.s_lobbyUIController.chengjiuContent.GetComponentsInChildren<ItemChengjiuControl>())
        {
            if (row.t_name.text == achievement.name)
            {
                return row;
            }
        }
        throw new Xunit.Sdk.XunitException("no row for " + achievement.name);
    }

    /// <summary>A mailbox row from the pool (EmailListItem.DesMe gives it back), as the mailbox lists a mail.</summary>
    static EmailListItem MailRow(Email mail)
    {
        GameObject row = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("EmailListItem");
        row.transform.SetParent(About.s_about.m_emailListParent);
        EmailListItem item = row.GetComponent<EmailListItem>();
        item.m_email = mail;
        item.Init();
        return item;
    }
}
