/*
 * Exercises lobby jobs from the cover through the menu, bear and pet tabs, level map, shops,
 * settings and arena. Each test starts the game, reaches the lobby, sets GameBean fields to known
 * values where a result depends on them, presses or taps prefab objects, and checks GameBean, the
 * saved JSON read through Save where a change is persisted, and that EngineLoop logged no
 * exceptions. UI and Map give short access to the two controller singletons. OpenTab waits for
 * chooseToggleMask to clear, so a tab's content is ready before a test presses inside it. Purchase
 * tests set balances just below and then at or above a price, so that refused and accepted buys
 * can be told apart by exact numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Lobby jobs J5-J15 and the arena's entry, each from the lobby that RunToLobby() reaches, through
/// the buttons and taps that its prefab binds.
/// </summary>
public partial class LobbyTests : GameTest
{
    /// <summary>
    /// These properties read the static fields on every access, so after StopGame and StartGame
    /// they return whatever instance is current.
    /// </summary>
    static LobbyUIController UI { get { return LobbyUIController.s_lobbyUIController; } }
    static menuMapController Map { get { return menuMapController.s_menuMapContrl; } }

    /// <summary>A tab's button (Menu/Bear, Choose/PetTab...), then frames until the model has moved to it.</summary>
    static void OpenTab(string button)
    {
        Press(LobbyRoot, button);
        // Fails with a message if the mask is still active after 200 frames.
        Assert.True(EngineLoop.RunUntil(() => !UI.chooseToggleMask.activeSelf, 200), "the tab did not open");
    }

    [Fact]
    public void J5_ThePetsFallScaresTheThief_TheMenusBearTurnsAndSpeaksWhenDraggedAndTapped()
    {
        StartGame();
        RunToLobby();
        Transform thief = Map.thiefAct.transform;
        GameObject pet = Map.petList.transform.GetChild(0).gameObject;
        // The pet is tapped while the cover is shown. The assert expects no bear clip to have been
        // set.
        Tap(pet); // on the cover a tap says nothing
        Assert.Null(AudioController.Instance.m_bearAudioSource.clip);
        // The test waits up to 500 frames for the thief to reach thief2Ponit, calls fall() as the
        // clip event would, and then expects the thief back at thief1Ponit.
        Assert.True(EngineLoop.RunUntil(() => thief.position == Map.thief2Ponit.position, 500), "the thief did not sneak up");
        pet.GetComponent<ClickMe>().fall(); // the event of the pet's fall clip
        Assert.True(EngineLoop.RunUntil(() => thief.position == Map.thief1Ponit.position, 300), "the thief did not run home");

        OpenMenu();
        OpenTab("Menu/Bear");
        GameObject bear = Map.playerList.transform.GetChild(0).gameObject;
        float y = Map.playerList.transform.rotation.eulerAngles.y;
        // The mouse is at x 100 on the press and at x 70 on the drag, a 30 pixel move to the left.
        // The assert expects that move as +30 degrees of y rotation, taken modulo 360, so a start
        // of 350 would read 20, compared to 2 decimals.
        Input.mousePosition = new Vector3(100, 0, 0);
        TouchDown(bear);
        Input.mousePosition = new Vector3(70, 0, 0);
        bear.SendMessage("OnMouseDrag"); // dragged 30 to the left
        Assert.Equal((y + 30f) % 360f, Map.playerList.transform.rotation.eulerAngles.y, 2);
        TouchUp(bear);
        Assert.Same(AudioController.Instance.m_ui_bear1Clip, AudioController.Instance.m_bearAudioSource.clip);

        Press(LobbyRoot, "Choose/Close");
        Press(LobbyRoot, "Menu/Back");
        // Closing the tab and backing out of the menu should bring the cover back within 300
        // frames.
        Assert.True(EngineLoop.RunUntil(() => UI.coverUI.activeSelf, 300), "the cover did not come back");
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J6_AnOwnedBearAndPetAreChosenByTheirButtonsAndSaved_ALockedBearIsRefused()
    {
        StartGame();
        RunToLobby();
        // A level of 0 marks bear 1 and pet 1 as owned; -1 is the value that the saved arrays in
        // these tests show for locked entries.
        GameBean.player_Lv[1] = 0; // owned
        GameBean.player_petLv[1] = 0;
        OpenMenu();
        OpenTab("Menu/Bear");

        Press(LobbyRoot, "Choose/Bears/Bear3"); // iron bear, not owned
        Assert.True(Prompted("尚未解锁"));
        // The refused press leaves the selection at bear 0.
        Assert.Equal(0, GameBean.player_selectPlayerID);

        Press(LobbyRoot, "Choose/Bears/Bear1");
        EngineLoop.Run(60);
        Assert.Equal(1, GameBean.player_selectPlayerID);
        // Choosing bear 1 shows its model and name and hides bear 0's model.
        Assert.True(Map.playerList.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(Map.playerList.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(UI.playerNameList.GetChild(1).gameObject.activeSelf);

        OpenTab("Choose/PetTab");
        Press(LobbyRoot, "Choose/Pets/Pet1");
        EngineLoop.Run(60);
        Assert.Equal(1, GameBean.player_selectPetID);
        Assert.True(Map.petList.transform.GetChild(1).gameObject.activeSelf);
        // Both ids are expected next to each other in the saved JSON, bear before pet.
        Assert.Contains("\"player_selectPlayerID\":\"1\",\"player_selectPetID\":\"1\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J7_ALockedPetOnTheMapOpensItsPanelAndIsBoughtWithDiamonds_NotWithoutEnough()
    {
        StartGame();
        RunToLobby();
        OpenLevelMap();
        // data.zhang picks the spot under levelPos where this pet is placed.
        DataPetBase data = GameData.DATA_PetBase[1]; // 100 diamonds, placed on spot 1
        GameObject pet = At(LobbyRoot, "DataBeanSelectUI/LockedPets/levelPos/spot" + data.zhang + "/Pet1");
        Assert.Equal(data.unlockInfor, At(LobbyRoot, "SelectLevelUI/PetLabels/label1/text").GetComponent<Text>().text);
        // Find returns null for a missing path, so this checks that the owned pet was not placed
        // on the map.
        Assert.Null(LobbyRoot.Find("DataBeanSelectUI/LockedPets/Pet0")); // pet 0 is owned: not on the map
        MarketingController offers = MarketingController.Instance;

        Tap(pet);
        Assert.True(offers.p_petView.activeSelf);
        Assert.Equal(data.name, offers.t_petName.text);
        // 50 diamonds is below the 100 price, so the buy is refused and the pet stays at -1. With
        // 150 diamonds the buy goes through and leaves 150 - 100 = 50.
        GameBean.player_diamond = 50;
        Press(MainRoot, "PetView/Buy");
        Assert.True(Prompted("所需钻石不足！"));
        Assert.Equal(-1, GameBean.player_petLv[1]);

        GameBean.player_diamond = 150;
        Press(MainRoot, "PetView/Buy");
        // Unity destroys objects at the end of a frame, so a step is needed before the removed pet
        // compares equal to null.
        EngineLoop.Step();
        Assert.Equal(0, GameBean.player_petLv[1]);
        Assert.Equal(50, GameBean.player_diamond);
        Assert.False(offers.p_petView.activeSelf);
        Assert.True(pet == null); // gone from the map
        // Pets 0 and 1 are now at 0, and the other three are still -1.
        Assert.Contains("\"player_petLv\":\"0_0_-1_-1_-1\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J7_MailedRewardsOfTypes9And12UnlockTheIronBearAndAPet()
    {
        StartGame();
        RunToLobby();
        Email gift = new Email { ID = 8, Title = "gift" };
        // The asserts below show that type 9 unlocks bear 3 and type 12 unlocks pet 2.
        gift.FujieList.Add(new EmailFujian(9, 1));
        gift.FujieList.Add(new EmailFujian(12, 1));
        GameBean.player_emailList.Add(gift); // the mailbox as the server fills it
        OpenMenu();

        Press(LobbyRoot, "Menu/Mail");
        // The first EmailListItem under the list is pressed, which relies on the added mail being
        // the only one in the mailbox.
        Press(At(LobbyRoot, "About/EmailList").GetComponentInChildren<EmailListItem>().transform, "");
        Press(LobbyRoot, "About/EmailDescription/rwardBtn");

        Assert.Equal(0, GameBean.player_Lv[3]);
        Assert.Equal(0, GameBean.player_petLv[2]);
        Assert.True(Prompted("解锁钢铁熊成功"));
        // player_Lv is saved as five underscore-joined levels: bears 0 and 3 at 0, the rest at -1.
        Assert.Contains("\"player_Lv\":\"0_-1_-1_0_-1\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J8_TheLevelOfTheBearAndOfThePetPicksTheirTableRows()
    {
        StartGame();
        RunToLobby();
        // The levels are set before the level is entered, so the values the level reads come from
        // the level-1 rows of the tables.
        GameBean.player_Lv[0] = 1; // upgraded (the code has no upgrade handler)
        GameBean.player_petLv[0] = 1;

        EnterLevelFromLobby(0, 0);

        // The bear's max HP comes from dataPlayerLv[1], the row for level 1, which holds 120.
        Assert.Equal(GameData.DATA_PlayerBase[0].dataPlayerLv[1].hp, Data.bearMaxHP);
        Assert.Equal(120f, Data.bearMaxHP);
        // pet 0's second skill value at level 1 is 20: a value is lowered by 20 %
        Assert.Equal(80f, MyTools.PetPassiveSkillsValus(100f), 3);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J9_TheMapShowsEachChaptersLevelsAndStars_ALockedLevelOnlyPrompts()
    {
        StartGame();
        RunToLobby();
        // Level 0 gets state 2, read on the map as two stars, and level 1 gets state 0.
        GameBean.beanZhang[0].guan[0].state = 2;
        GameBean.beanZhang[0].guan[1].state = 0;
        StopGame(); // the map's buttons show the saved states
        StartGame();
        RunToLobby();
        OpenLevelMap();
        SelectLevelController select = SelectLevelController.instince;
        // With only level 0 at state 2, the chapter's star count reads "2".
        Assert.Equal("2", DataBeanSelectUI.s_dataBeanSelectUI.levelStarNum.text);
        Assert.True(At(LobbyRoot, "DataBeanSelectUI/map0/Map_0_0/base/star2").activeSelf);
        Assert.False(At(LobbyRoot, "DataBeanSelectUI/map0/Map_0_0/base/star3").activeSelf);

        // Level 2 comes after the unplayed level 1, so it only prompts. Level 1 (state 0) opens
        // its info panel because level 0 is done.
        Tap(At(LobbyRoot, "DataBeanSelectUI/map0/Map_0_2"));
        Assert.True(Prompted("关卡未开启，请先完成上一关。"));
        Assert.False(select.m_levelInfoPanel.activeSelf);

        Tap(At(LobbyRoot, "DataBeanSelectUI/map0/Map_0_1"));
        Assert.True(select.m_levelInfoPanel.activeSelf);
        // The power shown is the level's needPower from DATA_Zhang[0][1].
        Assert.Equal(GameData.DATA_Zhang[0][1].needPower.ToString(), select.m_needPower.text);
        Press(LobbyRoot, "SelectLevel/levelInfo/Close");
        Tap(At(LobbyRoot, "DataBeanSelectUI/map0/Map_0_0")); // after closing, another level opens
        Assert.Equal("第1章 第1关", select.m_levelName.text);
        Press(LobbyRoot, "SelectLevel/levelInfo/Close");

        // Next switches the map from chapter 0 to chapter 1, and Back returns to the menu.
        Press(LobbyRoot, "SelectLevelUI/Next");
        Assert.True(At(LobbyRoot, "DataBeanSelectUI/map1").activeSelf);
        Assert.False(At(LobbyRoot, "DataBeanSelectUI/map0").activeSelf);
        Assert.True(At(LobbyRoot, "DataBeanSelectUI/map1/Map_1_11/boss").activeSelf); // a boss level
        Assert.False(At(LobbyRoot, "DataBeanSelectUI/map1/Map_1_11/bag").activeSelf);
        Press(LobbyRoot, "SelectLevelUI/Back");
        Assert.True(UI.menuUI.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J10_AChestWithEnoughStarsOpensAndPays_OneWithoutShowsItsRewards()
    {
        StartGame();
        RunToLobby();
        // Each state counts as stars for one level: 3 + 3 + 3 + 1 = 10. That is enough for chest 0
        // (10) but not for chest 1 (20), so the second progress item reads "10/20".
        int[] states = { 3, 3, 3, 1 }; // 10 stars: chest 0 needs 10, chest 1 needs 20
        for (int i = 0; i < states.Length; i++) GameBean.beanZhang[0].guan[i].state = states[i];
        OpenLevelMap();
        GameObject first = At(LobbyRoot, "DataBeanSelectUI/chests0/chest0");
        GameObject second = At(LobbyRoot, "DataBeanSelectUI/chests0/chest1");
        GameObject tip = DataBeanSelectUI.s_dataBeanSelectUI.showChestsRewardInfoPanel;
        Assert.Equal("10/20", At(LobbyRoot, "SelectLevelUI/ChestsProcess").transform.GetChild(1).GetComponent<ChestsProcessItem>().processText.text);
        int gold = GameBean.player_gold;

        // Holding a chest that is not reached shows its rewards tip, with 800 in the first slot.
        // Releasing it hides the tip and leaves boxState[1] at 0.
        TouchDown(second);
        Assert.True(tip.activeSelf);
        Assert.Equal("800", At(LobbyRoot, "DataBeanSelectUI/chestsTip/reward0/num").GetComponent<Text>().text);
        TouchUp(second);
        Assert.False(tip.activeSelf);
        Assert.Equal(0, GameBean.beanZhang[0].boxState[1]);

        Tap(first);
        EngineLoop.Run(10);
        Assert.Equal(gold + 500, GameBean.player_gold);
        Assert.Equal(ChestsItem.ChestsState.Received, first.GetComponent<ChestsItem>().curChestsState);
        // A received chest sets the first boxState entry to 1 while the other two stay 0.
        Assert.Contains("\"boxState\":\"1_0_0\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J11_ACompleteCollectionPaysOnce_AnIncompleteOneNothing_ItsIconsShowWherePiecesWereFound()
    {
        StartGame();
        RunToLobby();
        OpenLevelMap();
        int diamonds = GameBean.player_diamond;
        // With nothing collected, the award button pays nothing.
        Press(LobbyRoot, "SelectLevelUI/Collect/award"); // nothing collected yet
        Assert.Equal(diamonds, GameBean.player_diamond);

        for (int i = 0; i < 3; i++) GameBean.beanCollect[i].process[0] = 1; // a piece of each, in levels 1, 3 and 5
        // Going to the next chapter and back happens after beanCollect was edited; the hold below
        // expects the icons to show the edited pieces.
        Press(LobbyRoot, "SelectLevelUI/Next");
        Press(LobbyRoot, "SelectLevelUI/Prev");
        Hold(LobbyRoot, "SelectLevelUI/Collect/item0");
        Assert.True(At(LobbyRoot, "SelectLevelUI/Collect/tips/item_1/check").activeSelf);
        Assert.False(At(LobbyRoot, "SelectLevelUI/Collect/tips/item_2/check").activeSelf);
        Release(LobbyRoot, "SelectLevelUI/Collect/item0");
        Assert.False(At(LobbyRoot, "SelectLevelUI/Collect/tips").activeSelf);

        // The award is pressed twice, and diamonds must rise by 50 only once, with
        // collectAwardState saved as 2 and the button's text changed.
        Press(LobbyRoot, "SelectLevelUI/Collect/award");
        Press(LobbyRoot, "SelectLevelUI/Collect/award");
        Assert.Equal(diamonds + 50, GameBean.player_diamond);
        Assert.Equal("已领取", At(LobbyRoot, "SelectLevelUI/Collect/award/num").GetComponent<Text>().text);
        Assert.Contains("\"collectAwardState\":\"2\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J12_MusicAndSoundTurnOffAndOnInTheSettings_ABearTappedWhileMutedStaysSilent()
    {
        StartGame();
        RunToLobby();
        AudioController audio = AudioController.Instance;
        Transform settings = audio.transform;
        OpenMenu();

        // The settings button and panel sit under the AudioController's transform, not under
        // LobbyRoot.
        Press(settings, "SettingBtn");
        Press(settings, "SettingPanel/MusicBtn");
        Press(settings, "SettingPanel/SoundBtn");
        Assert.False(audio.m_backGroundAudioSource.enabled);
        Assert.False(audio.m_bearAudioSource.enabled);
        Assert.Same(audio.m_soundClose, audio.m_musicImage.sprite);
        Press(settings, "SettingPanel/CloseBtn");
        EngineLoop.Run(30);
        Assert.False(audio.SettingPanel.gameObject.activeSelf);
        OpenTab("Menu/Bear");
        // With the bear source disabled, tapping the bear leaves its clip unset.
        Tap(Map.playerList.transform.GetChild(0).gameObject);
        Assert.Null(audio.m_bearAudioSource.clip);

        Press(LobbyRoot, "Choose/Close");
        Press(settings, "SettingBtn");
        // Pressing the same two buttons again is expected to turn both sources back on and show
        // m_soundOpen.
        Press(settings, "SettingPanel/MusicBtn");
        Press(settings, "SettingPanel/SoundBtn");
        Assert.True(audio.m_backGroundAudioSource.enabled);
        Assert.True(audio.m_uiAudioSource.enabled);
        Assert.Same(audio.m_soundOpen, audio.m_soundImage.sprite);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J31_TheArenaButtonStartsTheArenaAgainstAnotherBearAtThePlayersLevel()
    {
        StartGame();
        RunToLobby();
        // The opponent must be a different bear id in 0..4 at the same level 1, and the arena's
        // max HP comes from that bear's level-1 row.
        GameBean.player_Lv[1] = 1; // owns bear 1 at level 1 and plays it
        GameBean.player_selectPlayerID = 1;
        OpenMenu();

        Press(LobbyRoot, "Menu/Arena");
        // Waits up to 2000 frames for the gameing state and a GameingController instance.
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.gameing
            && GameingController.Instance != null, 2000), "the arena was not reached");

        Assert.True(UIActivity.isPlayLeiTaiSai);
        Assert.NotEqual(1, GameData.LTS_AI_ID);
        Assert.InRange(GameData.LTS_AI_ID, 0, 4);
        Assert.Equal(1, GameData.LTS_AI_Lv);
        Assert.Equal(GameData.DATA_PlayerBase[GameData.LTS_AI_ID].dataPlayerLv[1].hp, Data.bearMaxHP_LTS);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J13_APropIsBoughtWithGoldFromTheMap_NotWithoutEnough()
    {
        StartGame();
        RunToLobby();
        OpenLevelMap();
        Press(LobbyRoot, "SelectLevelUI/TopBar/Props");
        // Prop 0 costs 200 gold. With 100 gold the buy is refused and nothing changes; with 500
        // gold it leaves 300 and one more prop.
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
        // With 3 power and 10 diamonds the buy is refused. With 50 diamonds it gives 3 + 5 = 8
        // power, 50 - 20 = 30 diamonds and a count of 1.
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

        // From 98, one more buy reaches 99. Power goes from 8 to 8 + 5 = 13, and the buy button
        // then stops being interactable.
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
        // 5 diamonds is below the price of 10, while exactly 10 is accepted and leaves 0.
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
