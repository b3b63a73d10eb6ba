using System;
using UnityEngine;
using Xunit;

/// <summary>
/// How a level ends and what follows: J43 the clear (stars, awards, the next level, back to the map),
/// the revive after a death, the contest's end, J44 lucky draw, J45 recommended bear and pet, J46
/// in-level award box. The game's server stand-in runs (the contest's upload, the marketing switches).
/// </summary>
public class LevelEndTests : ServerTest
{
    /// <summary>The bear reaches the level's end point; frames until the results show.</summary>
    static void ClearLevel(MyBear bear)
    {
        Touch(bear, PlaceTrigger("End", "Scene_PassLevel", bear.transform.position));
        Assert.True(EngineLoop.RunUntil(() => GameingUIController.Instance.p_succeed.activeSelf, 200));
    }

    /// <summary>A deadly hit; frames until the game over panel (or the contest's end) shows.</summary>
    static void Die(MyBear bear, GameObject panel)
    {
        bear.UnderAttack(9999);
        Assert.True(EngineLoop.RunUntil(() => panel.activeSelf, 200));
    }

    /// <summary>The contest's start (J29): from the menu, the activity's rankings and their enter button.</summary>
    static void EnterContest()
    {
        if (LobbyUIController.s_lobbyUIController.selectLevelUI.activeSelf) Press(LobbyRoot, "SelectLevelUI/Back");
        OpenMenu();
        Press(LobbyRoot, "Menu/Shops/Activity");
        Press(LobbyRoot, "UIActivity/paihang/enter");
    }

    static void BackToLobby(string button)
    {
        Press(LevelRoot, button);
        EngineLoop.Step(); // the lobby's first frame
        RunToLobby();
    }

    [Fact]
    public void J43_ClearingALevelCountsItsChallengesPaysItsGoldAndAwardsAndSavesThem()
    {
        StartGame();
        RunToLobby();
        GameBean.player_petLv[0] = 1; // pet 0 at level 1: 20 % gold bonus
        int adventurer = GameBean.beanChengjiu[3].progress; // achievement type 3: power spent
        MyBear bear = EnterLevelFromLobby(0, 0, 1);
        for (int i = 0; i < 5; i++)
        {
            Touch(bear, PlaceTrigger("gold_20", "Scene_AddScore", bear.transform.position));
        }
        Touch(bear, PlaceTrigger("Flower", "Untagged", bear.transform.position, typeof(CollectItem))); // collect id 0
        Assert.True(EngineLoop.RunUntil(() => Data.CurScore == 5, 500)); // the gold has flown to the counter
        int gold = GameBean.player_gold;

        ClearLevel(bear);
        EngineLoop.Run(60); // the awards are paid one after the other

        BeanGuan guan = GameBean.beanZhang[0].guan[0];
        Assert.Equal(new[] { 1, 5, 0 }, guan.tiaozhanProgress); // challenges: pass, score 20, 5 kills
        Assert.True(GameingCacheController.Instance.isReched[0]);
        Assert.False(GameingCacheController.Instance.isReched[1]); // mistake: 5 gold is short of 20
        // 5 gold + 20 %, then zhang1 row 0's awards: the level's 100 gold and the pass challenge's 50.
        Assert.Equal(gold + 6 + 100 + 50, GameBean.player_gold);
        Assert.Equal("5", GameingUIController.Instance.m_succeedGold.text);
        Assert.Equal(adventurer + GameData.DATA_Zhang[0][0].needPower, GameBean.beanChengjiu[3].progress);
        Assert.Equal(1, GameBean.beanCollect[0].process[0]);
        Assert.Contains("\"player_gold\":\"" + GameBean.player_gold + "\"", Save);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AClearGivesTheLevelItsStarsAndOpensTheNextLevelAndASecondClearPaysNothingNew()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        ClearLevel(bear); // the pass challenge only
        EngineLoop.Run(60);
        BeanGuan guan = GameBean.beanZhang[0].guan[0];
        Assert.Equal(1, guan.state); // one star
        Assert.Equal(new[] { 1, 0, 0 }, guan.tiaozhanState);
        Assert.Equal(0, GameBean.beanZhang[0].guan[1].state); // the next level is open
        Assert.Contains("\"state\":\"1\",\"tiaozhanState\":\"1_0_0\"", Save);

        // Mistake: the same clear again pays neither the level's award nor the challenge's again.
        BackToLobby("Succeed/BackLobby");
        int gold = GameBean.player_gold;
        bear = EnterLevelFromLobby(0, 0, 1);
        ClearLevel(bear);
        EngineLoop.Run(60);
        Assert.Equal(gold, GameBean.player_gold);
        Assert.Equal(1, GameBean.beanZhang[0].guan[0].state);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PausedAndBackFromALevelTheLobbyOpensOnTheLevelMap()
    {
        EnterLevel(0, 0, 1);
        Press(LevelRoot, "Pause");
        Assert.Equal(0f, Time.timeScale);
        Press(LevelRoot, "Suspended/Continue");
        Assert.Equal(1f, Time.timeScale);
        Press(LevelRoot, "Pause");

        BackToLobby("Suspended/BackLobby");
        LobbyUIController lobby = LobbyUIController.s_lobbyUIController;
        Assert.True(lobby.selectLevelUI.activeSelf);
        Assert.False(lobby.coverUI.activeSelf);
        Tap(DataBeanSelectUI.s_dataBeanSelectUI.map[0].Find("Map_0_0").gameObject);
        Assert.True(SelectLevelController.instince.m_levelInfoPanel.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AfterADeathTheBearRevivesAtTheCheckpointWithFullHPUntilTheRevivesAreUsedUp()
    {
        MyBear bear = EnterLevel(0, 0, 1);
        GameingUIController ui = GameingUIController.Instance;
        Assert.True(EngineLoop.RunUntil(() => bear.state == MyBear.ActionState.Idle, 200));
        Hold(LevelRoot, "TouchController/Right");
        EngineLoop.Run(10);
        Release(LevelRoot, "TouchController/Right");

        Die(bear, ui.p_gameOver);
        Press(LevelRoot, "GameOver/Revive");
        Assert.Equal(ItemSceneController.Instance.birthOfPlace.transform.position, bear.transform.position); // no checkpoint yet
        Assert.Equal(Data.bearMaxHP, Data.bearCurHP);
        Assert.Equal(1, Data.resurgenceCount);
        Assert.False(ui.p_gameOver.activeSelf);
        Assert.True(GameingController.Instance.isShoutDown); // the countdown goes on
        Hold(LevelRoot, "TouchController/Right");
        EngineLoop.Run(10);
        Release(LevelRoot, "TouchController/Right");
        Assert.True(bear.transform.position.x > 0.5f, "the revived bear does not run");

        GameObject point = new GameObject("CheckPoint");
        GameObject spot = new GameObject("Spot");
        spot.transform.parent = point.transform;
        spot.transform.position = new Vector3(30, 2, 0);
        point.AddComponent<BoxCollider>();
        point.AddComponent<CheckPointControl>().OnTriggerEnter(bear.GetComponent<Collider>());
        Data.resurgenceCount = Data.resurgenceCountMax - 1; // the revives but one are used
        Die(bear, ui.p_gameOver);
        Press(LevelRoot, "GameOver/Revive");
        Assert.Equal(new Vector3(30, 2, 0), bear.transform.position);

        // Mistake: past the maximum no revive is offered, only retry and back.
        Die(bear, ui.p_gameOver);
        Assert.False(At(LevelRoot, "GameOver/Revive").activeSelf);
        Assert.True(At(LevelRoot, "GameOver/Retry").activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AContestEndsByUploadingItsScoreInsteadOfTheGameOverPanel()
    {
        StartGame();
        RunToLobby();
        GameBean.player_Lv[1] = 0;
        GameBean.player_selectPlayerID = 1;
        EnterContest();
        MyBear bear = EnterScene();
        GameingUIController ui = GameingUIController.Instance;
        Assert.True(EngineLoop.RunUntil(() => ui.zbs_scores > 0, 500), "the contest's score does not run");

        Die(bear, ui.p_tiaozhanEnd); // after the server's reply
        Assert.False(ui.p_gameOver.activeSelf);
        Assert.Equal(ui.zbs_scores.ToString(), ui.t_tiaozhanEndScores.text);
        Assert.Equal(ui.zbs_scores.ToString(), MySeverData.uds_currentScore);
        Assert.Equal("1", MySeverData.uds_myRank); // ranked by the server

        // Mistake: a score not above the player's best is not uploaded; the end shows at once.
        BackToLobby("TiaozhanEnd/BackLobby");
        MySeverData.uds_historyScore = "100000";
        MySeverData.uds_myRank = "0";
        EnterContest();
        bear = EnterScene();
        ui = GameingUIController.Instance;
        Die(bear, ui.p_tiaozhanEnd);
        Assert.Equal("0", MySeverData.uds_myRank);
        Assert.Equal(ui.zbs_scores.ToString(), MySeverData.uds_currentScore);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J44_AfterADrawLevelTheFirstCardPaysItsPrizeAndTheOthersOnlyAPaidGetAll()
    {
        MyBear bear = EnterLevel(0, 0, 1); // (0*12+0) % 3 == 0: a draw level
        ClearLevel(bear);
        LuckyDrawUiController draw = LuckyDrawUiController.Instance;
        Assert.True(draw.luckDrawPanel.activeSelf);
        EngineLoop.Run(60); // the level's awards are paid
        int before = GameBean.player_gold + GameBean.player_diamond; // row 0 pays gold or diamonds

        Press(LevelRoot, "LuckyDraw/panel/Card0");
        EngineLoop.Run(120);
        int paid = int.Parse(draw.rewardNums[0].text.Substring(1));
        Assert.Equal(before + paid, GameBean.player_gold + GameBean.player_diamond);

        // Mistake: a second card pays nothing, nor does "get all" without a payment (billing 2).
        Press(LevelRoot, "LuckyDraw/panel/Card1");
        Press(LevelRoot, "LuckyDraw/panel/GetAll");
        EngineLoop.Run(120);
        Assert.Equal(before + paid, GameBean.player_gold + GameBean.player_diamond);
        Press(LevelRoot, "LuckyDraw/panel/Close");
        EngineLoop.Run(30);
        Assert.False(draw.luckDrawPanel.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J45_AfterAClearTheRecommendedBearAndPetAreShownAndOfferedUntilOwned()
    {
        MyBear bear = EnterLevel(0, 0, 1); // the player owns bear 1
        int[] tuijian = GameData.DATA_Zhang[0][0].tuijian; // bear 1, pet 1
        ClearLevel(bear);
        TuiJieController recommend = TuiJieController.Instance;
        Assert.True(recommend.TuijianPanel.activeSelf);
        Assert.Equal(recommend.bearDesc[tuijian[0] - 1], recommend.desc[0].text);
        Assert.Equal(recommend.petDesc[tuijian[1] - 1], recommend.desc[1].text);
        Assert.False(recommend.b_click[0].gameObject.activeSelf); // owned: no offer hint
        Assert.True(recommend.b_click[1].gameObject.activeSelf);

        Press(LevelRoot, "TuiJian/petState");
        Assert.True(MarketingController.Instance.p_petView.activeSelf);
        Press(LevelRoot, "TuiJian/bearState");
        Assert.True(MarketingController.Instance.p_buyView.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    /// <summary>The award box as a level scene holds it.</summary>
    static AwardBoxItem AwardBox()
    {
        Collider box = PlaceTrigger("AwardBox", "Untagged", Vector3.zero, typeof(Animation), typeof(AwardBoxItem));
        EngineLoop.Step();
        return box == null ? null : box.GetComponent<AwardBoxItem>();
    }

    [Fact]
    public void J46_TheAwardBoxOpensTheStarterPackOffer()
    {
        GameServer.Switches[26] = 1; // the server's switch for the box, fetched by the loading
        MyBear bear = EnterLevel(0, 0, 1);
        AwardBoxItem box = AwardBox();

        Touch(bear, box.GetComponent<Collider>());
        EngineLoop.Run(80); // the 1 s opening clip, then the offer
        Assert.False(box.GetComponent<BoxCollider>().enabled);
        Assert.True(MarketingController.Instance.p_awardView.activeSelf);
        Press(MainRoot, "AwardView/Close");
        Assert.False(MarketingController.Instance.p_awardView.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J46_TheAwardBoxIsGoneOnceTheStarterPackIsBought()
    {
        GameServer.Switches[26] = 1;
        StartGame();
        RunToLobby();
        SDKControl._Instance.successCallBack(11); // the test's own paid starter pack
        EnterLevelFromLobby(0, 0, 1);

        Assert.True(AwardBox() == null);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
