/*
 * Drives the lobby's monthly gift, daily missions, activity chests, achievements, mail, nickname
 * and guide flows end to end. Each test starts the game, reaches the lobby, records or sets the
 * GameBean values it will compare, presses prefab objects by path, and checks the changed GameBean
 * fields and that EngineLoop logged no exceptions; most also check the JSON saved under the
 * "localbean" PlayerPrefs key. The static helpers at the end find a row in a list by its shown
 * text, so a test can press that row's button without knowing its index, and they raise an xUnit
 * failure when no row matches. OpenTasks waits on frames so the task and achievement rows exist
 * before those helpers search them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// J21 monthly-member gift, J23 daily missions, J24 activity chests, J25 achievements, J26 mail,
/// J28 nickname, J47 guide; the lobby's jobs through the buttons and rows of its prefabs.
/// </summary>
public partial class LobbyTests : GameTest
{
    // ---- J21 ----

    [Fact]
    public void J21_MonthlyMemberFreeGiftIsPaidAndMarked()
    {
        StartGame();
        RunToLobby();
        OpenMenu();
        // Balances are read after OpenMenu and before the shop opens, so the asserts below measure
        // only the claim's payout: 1000 gold, 100 diamonds, 5 of prop 0 and 10 of prop 2.
        int gold = GameBean.player_gold, diamond = GameBean.player_diamond;
        int prop0 = GameBean.player_propNum[0], prop2 = GameBean.player_propNum[2];

        Press(LobbyRoot, "Menu/Shops/Baoyue");
        Press(LobbyRoot, "Shop/baoyuejiangliPanel/claim");
        Assert.True(Prompted("领取成功！"));
        // The 100 frames give the panel's closing and the screen after it time to settle before
        // their active states are checked.
        EngineLoop.Run(100);

        Assert.Equal(gold + 1000, GameBean.player_gold);
        Assert.Equal(diamond + 100, GameBean.player_diamond);
        Assert.Equal(prop0 + 5, GameBean.player_propNum[0]);
        Assert.Equal(prop2 + 10, GameBean.player_propNum[2]);
        // The flag is checked both in memory and in the saved JSON, where values appear as quoted
        // strings ("1" rather than 1).
        Assert.Equal(1, GameBean.baoyueLingqu);
        Assert.Contains("\"baoyueLingqu\":\"1\"", PlayerPrefs.GetString("localbean"));
        Assert.False(At(LobbyRoot, "Shop/baoyuejiangliPanel").activeSelf);
        Assert.True(At(LobbyRoot, "UIActivity/paihang").activeSelf); // closing leads to the rankings
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J23 ----

    [Fact]
    public void J23_FinishedDailyMissionIsClaimedFromItsRowForGoldAndActivity()
    {
        StartGame();
        RunToLobby();
        // This is the index of the first mission of today whose reward type in slot 0 is "0". The
        // gold assert reads rwardNum[0], so a mission chosen without this filter could pay
        // something other than gold there.
        int i = TodayMissionPayingGold();
        DataDayMission mission = GameData.ToDayMissions[i];
        // Each call adds 1, and there are targetNum calls, so the mission reaches its target
        // exactly. Its state moves from 0 to 1 (finished, not claimed), and the claim below moves
        // it to 2.
        for (int n = 0; n < mission.targetNum; n++)
        {
            GameDataController.s_gameDataController.AddDayMission(mission.type, 1); // as a level counts it
        }
        Assert.Equal(1, GameBean.beanDayMission[i].state);
        // Reaching the target also shows the prompt, with the mission's name as its description.
        Assert.Equal(mission.name, AchievementTaskPrompt.Instance.t_desc.text);
        OpenMenu();
        // The red tip is checked after the menu opens, once a finished mission exists.
        Assert.True(At(LobbyRoot, "Menu/Tasks/redTip").activeSelf);

        OpenTasks();
        int gold = GameBean.player_gold;
        Press(MissionRow(mission), "getBtnHolder/getBtn");
        EngineLoop.Run(60);

        Assert.Equal(2, GameBean.beanDayMission[i].state);
        // Gold is checked against a baseline. player_huoyue is compared with the second reward
        // amount directly, which relies on it being 0 after RunToLobby; the unfinished-mission
        // test asserts that same 0.
        Assert.Equal(gold + int.Parse(mission.rwardNum[0]), GameBean.player_gold);
        Assert.Equal(int.Parse(mission.rwardNum[1]), GameBean.player_huoyue);
        Assert.Contains("\"player_huoyue\":\"" + GameBean.player_huoyue + "\"", PlayerPrefs.GetString("localbean"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J23_UnfinishedMissionPaysNothingAndSendsThePlayerToTheMap()
    {
        StartGame();
        RunToLobby();
        int i = TodayMissionPayingGold();
        DataDayMission mission = GameData.ToDayMissions[i];
        OpenMenu();
        OpenTasks();
        int gold = GameBean.player_gold;

        // The same row button is pressed for a mission still at state 0. The test expects no gold,
        // no player_huoyue and the task screen closed.
        Press(MissionRow(mission), "getBtnHolder/getBtn");
        EngineLoop.Run(60);

        Assert.Equal(0, GameBean.beanDayMission[i].state);
        Assert.Equal(gold, GameBean.player_gold);
        Assert.Equal(0, GameBean.player_huoyue);
        Assert.False(LobbyUIController.s_lobbyUIController.chengjiuUI.activeSelf);
        // Only a gotoUiId of 0 is checked to land on the level select screen; other ids are left
        // unchecked.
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
        // The points are set to exactly the first chest's activeValue, so once the task screen
        // opens, chest 0 should be reachable (state 1) while chest 1 stays 0.
        GameBean.player_huoyue = GameData.Data_ActiveValue[0].activeValue; // points of today's claimed missions
        OpenMenu();
        OpenTasks();
        // Chest states in player_huoyueState, as traced by this test: 0 not reached, 1 reachable,
        // 2 opened.
        Assert.Equal(1, GameBean.player_huoyueState[0]);
        DayMissionController missions = DayMissionController.s_dayMissionController;
        // Balances are captured before both presses. The press on box2 (chest index 1, below its
        // threshold) can then be shown to pay nothing, and the press on box1 (chest 0) to pay
        // exactly awardNum[0] gold and awardNum[1] diamonds.
        int gold = GameBean.player_gold, diamond = GameBean.player_diamond;

        // Not reached: the tip shows, nothing is paid.
        Press(LobbyRoot, "Chengjiu/DayMission/box2");
        EngineLoop.Run(60);
        Assert.True(missions.m_activeValRewardTips.activeSelf);
        Assert.Equal(0, GameBean.player_huoyueState[1]);
        Assert.Equal(gold, GameBean.player_gold);
        Press(LobbyRoot, "Chengjiu/DayMission/tips/Close");
        Assert.False(missions.m_activeValRewardTips.activeSelf);

        Press(LobbyRoot, "Chengjiu/DayMission/box1");
        EngineLoop.Run(60);

        DataActiveValue chest = GameData.Data_ActiveValue[0];
        Assert.Equal(2, GameBean.player_huoyueState[0]);
        Assert.True(At(LobbyRoot, "Chengjiu/DayMission/box1/done").activeSelf);
        Assert.Equal(gold + chest.awardNum[0], GameBean.player_gold);
        Assert.Equal(diamond + chest.awardNum[1], GameBean.player_diamond);
        // The five chest states are saved joined by underscores, and only the first has become 2.
        Assert.Contains("\"player_huoyueState\":\"2_0_0_0_0\"", PlayerPrefs.GetString("localbean"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J25 ----

    [Fact]
    public void J25_AchievementIsEarnedAtItsTargetAndClaimedByItsRowsButton_AnUnearnedOneOffersNone()
    {
        StartGame();
        RunToLobby();
        DataChengjiu achievement = GameData.DATA_Chengjiu[0];
        // Adding num - 1 and then 1 tests the boundary. For a target of 10, the first call leaves
        // 9 counted and state 0, and the single extra unit moves the state to 1.
        GameDataController.s_gameDataController.AddChengjiu(achievement.type, achievement.num - 1);
        Assert.Equal(0, GameBean.beanChengjiu[0].state); // one short of the target: not earned
        GameDataController.s_gameDataController.AddChengjiu(achievement.type, 1);
        Assert.Equal(1, GameBean.beanChengjiu[0].state);
        Assert.Equal(achievement.name, AchievementTaskPrompt.Instance.t_desc.text);

        OpenMenu();
        OpenTasks();
        // The second achievement was never advanced, so its row's get button must not be active
        // anywhere in the hierarchy.
        Assert.False(At(AchievementRow(GameData.DATA_Chengjiu[1]), "button/get").activeInHierarchy);
        int diamond = GameBean.player_diamond;
        Press(AchievementRow(achievement), "button/get");

        Assert.Equal(2, GameBean.beanChengjiu[0].state);
        Assert.Equal(diamond + achievement.awardNum, GameBean.player_diamond); // awardType 1: diamonds
        // Once the achievement is claimed (state 2), the get button is hidden again, so the row
        // offers no second claim.
        Assert.False(At(AchievementRow(achievement), "button/get").activeInHierarchy);
        Assert.Contains("\"player_diamond\":\"" + GameBean.player_diamond + "\"", PlayerPrefs.GetString("localbean"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J26 ----

    [Fact]
    public void J26_MailAttachmentIsClaimedOnceAndAPlainMailIsOnlyMarkedRead()
    {
        StartGame();
        RunToLobby();
        // IDs 6 and 7 are looked for later in alreadyRead and alreadyRewardEmailList. An
        // EmailFujian is built from a type and an amount, and type 0 with 50 here is what the gold
        // assert counts.
        Email plain = new Email { ID = 6, Title = "notice" };
        Email gift = new Email { ID = 7, Title = "gift" };
        gift.FujieList.Add(new EmailFujian(0, 50));
        GameBean.player_emailList.Add(plain); // the mailbox as the server fills it
        GameBean.player_emailList.Add(gift);
        OpenMenu();
        Press(LobbyRoot, "Menu/Mail");
        // Rows are looked up by title after the list opens, so the test does not depend on row
        // order.
        Transform plainRow = MailRow("notice"), giftRow = MailRow("gift");
        EmailShowPanel panel = About.s_about.m_emailShowPanel;
        int gold = GameBean.player_gold;

        // The mail without attachments is opened and then its reward button is pressed. It is only
        // recorded as read by ID, stays in the mailbox, and pays no gold.
        Press(plainRow, "");
        Assert.Equal("notice", panel.m_title.text);
        Press(LobbyRoot, "About/EmailDescription/rwardBtn");
        Assert.Contains(6, GameBean.alreadyRead);
        Assert.Contains(plain, GameBean.player_emailList);
        Assert.Equal(gold, GameBean.player_gold);

        Press(giftRow, "");
        // The first reward slot is shown for the gift's attachment before it is claimed.
        Assert.True(panel.m_rwardType[0].gameObject.activeSelf);
        Press(LobbyRoot, "About/EmailDescription/rwardBtn");

        Assert.Equal(gold + 100, GameBean.player_gold); // RwardWithTypeID and Rward's own add: 50 twice
        // Claiming removes the mail, records ID 7, and saves the claimed IDs under "alreadyEmail";
        // with a single claimed mail that string is just "7".
        Assert.DoesNotContain(gift, GameBean.player_emailList);
        Assert.Contains(7, GameBean.alreadyRewardEmailList);
        Assert.Equal("7", PlayerPrefs.GetString("alreadyEmail"));
        Assert.False(About.s_about.m_emailDescriptionPanel.activeSelf);
        Assert.False(giftRow.gameObject.activeSelf); // back in the pool
        Assert.True(plainRow.gameObject.activeSelf);
        Press(LobbyRoot, "About/EmailList/Close");
        Assert.False(At(LobbyRoot, "About/EmailList").activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J28 ----

    [Fact]
    public void J28_NicknameIsChangedAndEmptyOrSensitiveNamesAreRefused()
    {
        StartGame();
        RunToLobby();
        OpenMenu();
        Press(LobbyRoot, "Menu/Shops/Activity");
        // Each attempt writes the Text shown in the name input and then presses changeName. The
        // input starts out showing the current nickname.
        UnityEngine.UI.Text typed = At(LobbyRoot, "UIActivity/paihang/nameInput/Text").GetComponent<UnityEngine.UI.Text>();
        string name = GameBean.nickName;
        Assert.Equal(name, typed.text);

        typed.text = "";
        Press(LobbyRoot, "UIActivity/paihang/changeName");
        Assert.True(Prompted("名字不能为空！"));
        // The first sensitive word is wrapped in other characters, and the test still expects a
        // refusal, so a name that only contains the word is rejected too.
        typed.text = "x" + GameData.dataMinGanCi[0] + "x";
        Press(LobbyRoot, "UIActivity/paihang/changeName");
        Assert.True(Prompted("存在敏感字不能使用，请修改！"));
        // Neither refused attempt changes the stored nickname.
        Assert.Equal(name, GameBean.nickName);

        typed.text = "Tom";
        Press(LobbyRoot, "UIActivity/paihang/changeName");
        Assert.Equal("Tom", GameBean.nickName);
        Assert.Contains("\"nickName\":\"Tom\"", PlayerPrefs.GetString("localbean"));
        Assert.True(Prompted("昵称修改成功！"));

        // A name containing double quotes is saved, and the game is then stopped and restarted, so
        // the assert after RunToLobby checks that such a name survives the save and load.
        typed.text = "Tom \"Bear\"";
        Press(LobbyRoot, "UIActivity/paihang/changeName");
        StopGame();
        StartGame();
        RunToLobby();
        Assert.Equal("Tom \"Bear\"", GameBean.nickName); // the save with the quoted name still loads
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- J47 ----

    [Fact]
    public void J47_TheFirstMapsGuideLeadsToALevelAndTheFirstStepsAreCounted_TheMenusGuideWaitsItsTurn()
    {
        StartGame();
        RunToLobby();
        GuideController guide = GuideController.Instance;
        string[] talks = GameData.Data_GuideTalk[0].talks;

        OpenMenu(); // guide 2 (the menu's) is not the player's: nothing opens
        Assert.False(guide.guidePanel.activeSelf);
        // talkingDataYinDaoStep is 1 before the map's guide and moves to 2 once the Adventure
        // press starts that guide.
        Assert.Equal(1, GameBean.talkingDataYinDaoStep);

        Press(LobbyRoot, "Menu/Adventure");
        EngineLoop.Run(60);
        Assert.Equal(2, GameBean.talkingDataYinDaoStep);
        Assert.True(guide.guidePanel.activeSelf);
        Assert.Equal(talks[0], guide.talkDescription.text);
        // The loop starts at 1 because talk 0 is already shown. Each next press advances one talk,
        // up to the last one.
        for (int i = 1; i < talks.Length; i++)
        {
            Press(LobbyRoot, "Guide/panel/next");
            EngineLoop.Run(60);
            Assert.Equal(talks[i], guide.talkDescription.text);
        }
        // Tapping the level the guide points at ends the map's guide. curGuideId becomes 1 and is
        // saved, the guide panel closes, and the level info panel opens.
        Tap(At(LobbyRoot, "DataBeanSelectUI/map0/Map_0_0")); // the level the guide points at

        Assert.Equal(1, GameBean.curGuideId);
        Assert.False(guide.guidePanel.activeSelf);
        Assert.True(SelectLevelController.instince.m_levelInfoPanel.activeSelf);
        Assert.Contains("\"curGuideId\":\"1\"", PlayerPrefs.GetString("localbean"));

        Press(LobbyRoot, "SelectLevel/levelInfo/Start"); // the first level's guide (1)
        // In the level scene the guide is found under LevelRoot, and one next press there is
        // expected to move curGuideId from 1 to 2.
        EnterScene();
        EngineLoop.Run(60); // the typewriter
        Assert.True(GuideController.Instance.guidePanel.activeSelf);
        Assert.Equal(GameData.Data_GuideTalk[1].talks[0], GuideController.Instance.talkDescription.text);
        Press(LevelRoot, "Guide/panel/next");
        Assert.Equal(2, GameBean.curGuideId);
        Assert.Empty(EngineLoop.Exceptions);
    }

    // ---- helpers ----

    /// <summary>The menu's task/achievement button, then frames until the screen is up.</summary>
    static void OpenTasks()
    {
        Press(LobbyRoot, "Menu/Tasks");
        // Waits up to 200 frames for chengjiuUI to become active and fails the test otherwise, so
        // the mission and achievement rows exist before MissionRow or AchievementRow search them.
        Assert.True(EngineLoop.RunUntil(() => LobbyUIController.s_lobbyUIController.chengjiuUI.activeSelf, 200));
    }

    /// <summary>
    /// The returned index is used both for GameData.ToDayMissions and for GameBean.beanDayMission,
    /// so the tests rely on the two lists lining up. With no gold-paying mission today, the test
    /// fails here.
    /// </summary>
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

    static Transform MissionRow(DataDayMission mission)
    {
        // Matches on the shown infor text; if two missions share that text, the first row found is
        // returned.
        foreach (ItemRenwuControl row in LobbyUIController.s_lobbyUIController.renwuContent.GetComponentsInChildren<ItemRenwuControl>())
        {
            if (row.t_infor.text == mission.infor)
            {
                return row.transform;
            }
        }
        throw new Xunit.Sdk.XunitException("no row for " + mission.infor);
    }

    static Transform AchievementRow(DataChengjiu achievement)
    {
        // Matches on the shown achievement name, with the same first-match rule as MissionRow.
        foreach (ItemChengjiuControl row in LobbyUIController.s_lobbyUIController.chengjiuContent.GetComponentsInChildren<ItemChengjiuControl>())
        {
            if (row.t_name.text == achievement.name)
            {
                return row.transform;
            }
        }
        throw new Xunit.Sdk.XunitException("no row for " + achievement.name);
    }

    /// <summary>The mailbox's row of the mail with this title.</summary>
    static Transform MailRow(string title)
    {
        // GetComponentsInChildren without an argument skips inactive objects, so a row that has
        // been returned to the pool and hidden is not found.
        foreach (EmailListItem row in About.s_about.m_emailListParent.GetComponentsInChildren<EmailListItem>())
        {
            if (row.m_title.text == title)
            {
                return row.transform;
            }
        }
        throw new Xunit.Sdk.XunitException("no row for " + title);
    }
}
