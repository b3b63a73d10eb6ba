using UnityEngine;
using Xunit;

/// <summary>
/// Lobby jobs J5-J15, each from the lobby that RunToLobby() reaches, through the game's own
/// controllers as their buttons and taps call them.
/// </summary>
public class LobbyTests : GameTest
{
    static LobbyUIController UI { get { return LobbyUIController.s_lobbyUIController; } }
    static menuMapController Map { get { return menuMapController.s_menuMapContrl; } }

    /// <summary>True when a prompt with this text is on screen.</summary>
    static bool Prompted(string text)
    {
        foreach (PromptItem item in BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.GetComponentsInChildren<PromptItem>())
        {
            if (item.m_description.text == text) return true;
        }
        return false;
    }

    static string Save { get { return PlayerPrefs.GetString("localbean"); } }

    /// <summary>Cover tapped, then the bear tab of the menu, each run until its move ends.</summary>
    static void OpenBearTab()
    {
        Map.camMoveStart();
        Assert.True(EngineLoop.RunUntil(() => UI.menuUI.activeSelf, 500), "the menu did not show");
        UI.OpenChoosePlayer();
        Assert.True(EngineLoop.RunUntil(() => !UI.chooseToggleMask.activeSelf, 200), "the bear tab did not open");
    }

    [Fact]
    public void J5_TheCoverWakesTheBearToTheMenu_TheBearTurnsAndSpeaksOnlyOnceItStands()
    {
        StartGame();
        RunToLobby();
        Assert.True(UI.coverUI.activeSelf);

        Map.camMoveStart();
        Assert.True(EngineLoop.RunUntil(() => UI.menuUI.activeSelf, 500), "the menu did not show");
        Assert.False(UI.coverUI.activeSelf);
        Assert.Equal(ProcessController.UiState.Lobby, ProcessController.curUiState);

        UI.OpenChoosePlayer();
        Quaternion running = Map.playerList.transform.rotation;
        Map.anglePlayer(30f); // a drag while the bear runs to the tab is ignored
        Assert.Equal(running, Map.playerList.transform.rotation);
        Assert.True(EngineLoop.RunUntil(() => !UI.chooseToggleMask.activeSelf, 200), "the bear tab did not open");

        float y = Map.playerList.transform.rotation.eulerAngles.y;
        Map.anglePlayer(30f);
        Assert.Equal((y + 30f) % 360f, Map.playerList.transform.rotation.eulerAngles.y, 2);
        Map.clickPlayer();
        Assert.Same(AudioController.Instance.m_ui_bear1Clip, AudioController.Instance.m_bearAudioSource.clip);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J6_ChoosingAnOwnedBearSwapsTheModelAndIsSaved_ALockedOneIsRefused()
    {
        StartGame();
        RunToLobby();
        OpenBearTab();
        GameBean.player_Lv[1] = 0;

        UI.ChoosePlayer(1);
        EngineLoop.Run(60);
        Assert.Equal(1, GameBean.player_selectPlayerID);
        Assert.True(Map.playerList.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(Map.playerList.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(UI.playerNameList.GetChild(1).gameObject.activeSelf);
        Assert.Contains("\"player_selectPlayerID\":\"1\"", Save);

        UI.ChoosePlayer(3); // iron bear, not owned
        Assert.Equal(1, GameBean.player_selectPlayerID);
        Assert.True(Prompted("尚未解锁"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J7_RewardTypesUnlockBearsAndPets_AnUnpaidOrderUnlocksNothing()
    {
        StartGame();
        RunToLobby();
        GameDataController rewards = GameDataController.s_gameDataController;

        MarketingController.Instance.unlock(1); // iron bear ordered: billing never answers paid here
        EngineLoop.Run(5);
        Assert.Equal(-1, GameBean.player_Lv[3]);

        rewards.RwardWithTypeID(7, 1, true);
        rewards.RwardWithTypeID(9, 1, true);
        rewards.RwardWithTypeID(12, 1, true);
        Assert.Equal(0, GameBean.player_Lv[1]);
        Assert.Equal(0, GameBean.player_Lv[3]);
        Assert.Equal(0, GameBean.player_petLv[2]);
        Assert.Equal(-1, GameBean.player_petLv[3]);
        Assert.True(Prompted("解锁钢铁熊成功"));
        Assert.Contains("\"player_Lv\":\"0_0_-1_0_-1\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J8_TheLevelOfTheBearAndOfThePetPicksTheirTableRows()
    {
        StartGame();
        RunToLobby();
        GameBean.player_Lv[0] = 1;
        GameBean.player_petLv[0] = 1;

        GameingCacheController.Instance.IniFunc();

        Assert.Equal(GameData.DATA_PlayerBase[0].dataPlayerLv[1].hp, GameingCacheController.Instance.gameDataMemory.bearMaxHP);
        Assert.Equal(120f, GameingCacheController.Instance.gameDataMemory.bearMaxHP);
        // pet 0's second skill value at level 1 is 20: a value is lowered by 20 %
        Assert.Equal(80f, MyTools.PetPassiveSkillsValus(100f), 3);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J9_ALockedLevelOnlyPrompts_AnOpenOneOpensItsInfo()
    {
        StartGame();
        RunToLobby();
        Map.camMoveStart();
        Assert.True(EngineLoop.RunUntil(() => UI.menuUI.activeSelf, 500));
        GameBean.beanZhang[0].guan[0].state = 2;
        UI.OpenSelectLevelPanel();
        EngineLoop.Run(60);
        Assert.Equal("2", DataBeanSelectUI.s_dataBeanSelectUI.levelStarNum.text);
        SelectLevelController select = SelectLevelController.instince;
        Transform map0 = DataBeanSelectUI.s_dataBeanSelectUI.map[0];

        SelectLevelBtnItem locked = map0.Find("Map_0_1").GetComponent<SelectLevelBtnItem>();
        locked.OnMouseUpAsButton();
        Assert.True(Prompted("关卡未开启，请先完成上一关。"));
        Assert.False(select.m_levelInfoPanel.activeSelf);

        SelectLevelBtnItem open = map0.Find("Map_0_0").GetComponent<SelectLevelBtnItem>();
        open.OnMouseUpAsButton();
        Assert.True(select.m_levelInfoPanel.activeSelf);
        Assert.Equal(GameData.DATA_Zhang[0][0].needPower.ToString(), select.m_needPower.text);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J10_AChestWithEnoughStarsOpensAndPays_OneWithoutShowsItsRewards()
    {
        StartGame();
        RunToLobby();
        Map.camMoveStart();
        Assert.True(EngineLoop.RunUntil(() => UI.menuUI.activeSelf, 500));
        int[] states = { 3, 3, 3, 1 }; // 10 stars: chest 0 needs 10, chest 1 needs 20
        for (int i = 0; i < states.Length; i++) GameBean.beanZhang[0].guan[i].state = states[i];
        UI.OpenSelectLevelPanel();
        EngineLoop.Run(60);
        Transform chests = DataBeanSelectUI.s_dataBeanSelectUI.chestsParent[0];
        ChestsItem first = chests.GetChild(0).GetComponent<ChestsItem>();
        ChestsItem second = chests.GetChild(1).GetComponent<ChestsItem>();
        Assert.Equal(ChestsItem.ChestsState.NoReceive, first.curChestsState);
        Assert.Equal(ChestsItem.ChestsState.Unfinished, second.curChestsState);
        int gold = GameBean.player_gold;

        second.SendMessage("OnMouseDown");
        Assert.True(DataBeanSelectUI.s_dataBeanSelectUI.showChestsRewardInfoPanel.activeSelf);
        second.SendMessage("OnMouseUp");
        Assert.False(DataBeanSelectUI.s_dataBeanSelectUI.showChestsRewardInfoPanel.activeSelf);
        Assert.Equal(0, GameBean.beanZhang[0].boxState[1]);

        first.SendMessage("OnMouseDown");
        EngineLoop.Run(10);
        Assert.Equal(gold + 500, GameBean.player_gold);
        Assert.Equal(1, GameBean.beanZhang[0].boxState[0]);
        Assert.Equal(ChestsItem.ChestsState.Received, first.curChestsState);
        Assert.Contains("\"boxState\":\"1_0_0\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J11_ACompleteCollectionPaysOnce_AnIncompleteOneNothing()
    {
        StartGame();
        RunToLobby();
        CollectUIController collect = UI.collectUIController;
        int diamonds = GameBean.player_diamond;

        collect.ClickAndAward(); // nothing collected yet
        Assert.Equal(diamonds, GameBean.player_diamond);
        Assert.Equal(0, GameBean.beanZhang[0].collectAwardState);

        for (int i = 0; i < 3; i++) GameBean.beanCollect[i].process[0] = 1;
        Map.camMoveStart();
        Assert.True(EngineLoop.RunUntil(() => UI.menuUI.activeSelf, 500));
        UI.OpenSelectLevelPanel();
        Assert.Equal(1, GameBean.beanZhang[0].collectAwardState);
        collect.ClickAndAward();
        collect.ClickAndAward();
        Assert.Equal(diamonds + 50, GameBean.player_diamond);
        Assert.Equal(2, GameBean.beanZhang[0].collectAwardState);
        Assert.Equal("已领取", collect.CollectNumTexts[3].text);
        Assert.Contains("\"collectAwardState\":\"2\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J12_MusicAndSoundTurnOffAndOn_ABearTappedWhileMutedStaysSilent()
    {
        StartGame();
        RunToLobby();
        AudioController audio = AudioController.Instance;
        OpenBearTab();

        audio.SetMusic();
        audio.SetSound();
        Assert.False(audio.m_backGroundAudioSource.enabled);
        Assert.False(audio.m_bearAudioSource.enabled);
        Assert.Same(audio.m_soundClose, audio.m_musicImage.sprite);
        Map.clickPlayer();
        Assert.Null(audio.m_bearAudioSource.clip);

        audio.SetMusic();
        audio.SetSound();
        Assert.True(audio.m_backGroundAudioSource.enabled);
        Assert.True(audio.m_uiAudioSource.enabled);
        Assert.Same(audio.m_soundOpen, audio.m_soundImage.sprite);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J13_APropIsBoughtWithGoldFromTheMap_NotWithoutEnough()
    {
        StartGame();
        RunToLobby();
        OpenLevelMap();
        Press(LobbyRoot, "SelectLevelUI/TopBar/Props");
        int props = GameBean.player_propNum[0]; // prop 0: 200 gold
        GameBean.player_gold = 100;

        Press(LobbyRoot, "Shop/propPanel/prop0");
        Assert.Equal(100, GameBean.player_gold);
        Assert.Equal(props, GameBean.player_propNum[0]);
        Assert.True(Prompted("所需金币不足！"));

        GameBean.player_gold = 500;
        Press(LobbyRoot, "Shop/propPanel/prop0");
        Assert.Equal(300, GameBean.player_gold);
        Assert.Equal(props + 1, GameBean.player_propNum[0]);
        Press(LobbyRoot, "Shop/propPanel/close");
        EngineLoop.Run(20);
        Assert.False(At(LobbyRoot, "Shop/propPanel").activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J14_PowerIsBoughtWithDiamondsFromTheMap_NotWithoutEnough_NotPastTheDailyCount()
    {
        StartGame();
        RunToLobby();
        OpenLevelMap();
        Press(LobbyRoot, "SelectLevelUI/TopBar/AddPower"); // 5 power for 20 diamonds
        Assert.Equal("20", At(LobbyRoot, "Shop/powerPanel/buy/price").GetComponent<UnityEngine.UI.Text>().text);
        GameBean.player_power = 3;
        GameBean.player_diamond = 10;

        Press(LobbyRoot, "Shop/powerPanel/buy");
        Assert.Equal(3, GameBean.player_power);
        Assert.Equal(0, GameBean.player_buyPowerCount);
        Assert.True(Prompted("所需钻石不足！"));

        GameBean.player_diamond = 50;
        Press(LobbyRoot, "Shop/powerPanel/buy");
        Assert.Equal(8, GameBean.player_power);
        Assert.Equal(30, GameBean.player_diamond);
        Assert.Equal(1, GameBean.player_buyPowerCount);
        Assert.Contains("\"player_diamond\":\"30\"", Save);

        GameBean.player_buyPowerCount = 98; // the 99th purchase is the last
        Press(LobbyRoot, "Shop/powerPanel/buy");
        Assert.Equal(13, GameBean.player_power);
        Assert.False(At(LobbyRoot, "Shop/powerPanel/buy").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J15_DiamondsAreExchangedForGoldFromTheMap_NotWithoutEnough()
    {
        StartGame();
        RunToLobby();
        OpenLevelMap();
        Press(LobbyRoot, "SelectLevelUI/TopBar/AddGold"); // 1000 gold for 10 diamonds
        int gold = GameBean.player_gold;
        GameBean.player_diamond = 5;

        Press(LobbyRoot, "Shop/goldPanel/buy");
        Assert.Equal(gold, GameBean.player_gold);
        Assert.True(Prompted("所需钻石不足！"));

        GameBean.player_diamond = 10;
        Press(LobbyRoot, "Shop/goldPanel/buy");
        Assert.Equal(gold + 1000, GameBean.player_gold);
        Assert.Equal(0, GameBean.player_diamond);
        Assert.Equal(1, GameBean.player_buyGoldCount);
        Assert.Contains("\"player_gold\":\"" + (gold + 1000) + "\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
