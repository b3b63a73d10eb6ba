using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>
/// Purchases, offers, server activities and analytics: J16-J20, J22, J27-J30, J48, and the game without
/// its server. Each test starts the game's server stand-in on a free port and points the game's setting
/// (BEAR_SERVER_URL) at it before the game starts; the taps go through the lobby's buttons (LobbyUI.prefab)
/// and the first scene's offer popups. Billing answers unpaid; only the test's own call of
/// SDKControl.successCallBack reports a payment.
/// </summary>
public class ServiceTests : ServerTest
{
    /// <summary>Starts the game and runs to the lobby's menu.</summary>
    static void Menu()
    {
        // The three steps run in this order because each one works from the screen the one before
        // it leaves; tests that need a switch read at start set it before calling this.
        StartGame();
        RunToLobby();
        OpenMenu();
    }

    /// <summary>Ends this session of a player who has claimed today's login reward: the next start (the same
    /// day) opens no login calendar, and the lobby asks the server for its activities (LoginControl.setData).</summary>
    static void StopAfterTodaysLogin()
    {
        // The date must be set before StopGame, because the save is written there and the next
        // start reads this value back.
        GameBean.player_lastLoginTime = GameBean.getStringDate();
        StopGame(); // saves
    }

    /// <summary>The server turns the switches on; the game fetches them as it does (GameSystemController.getCs).</summary>
    static void ServerSwitchesOn(params int[] switches)
    {
        foreach (int i in switches) GameServer.Switches[i] = 1;
        GameSystemController.Instance.getCs();
    }

    /// <summary>Another phone (or an earlier session) uploads a contest score to the server.</summary>
    static void UploadScore(string uid, string nickname, int score)
    {
        using (HttpClient client = new HttpClient())
        {
            // feijiID and newZbs are always sent as "0"; only uid, nickname and score vary between
            // uploads.
            FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["uid"] = uid, ["nickname"] = nickname, ["score"] = score.ToString(), ["feijiID"] = "0", ["newZbs"] = "0",
            });
            // The blocking GetResult makes sure the score is stored before the test's next step;
            // EnsureSuccessStatusCode throws on a non-success status, so a failed upload fails the
            // test here rather than at a later rank assertion.
            client.PostAsync(GameServer.Url + "/bear/rank/newScore.do", form).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
    }

    /// <summary>
    /// Paths are relative to LobbyRoot, and the node must carry a UI Text component or GetComponent
    /// returns null and the read throws.
    /// </summary>
    static string Label(string path)
    {
        return At(LobbyRoot, path).GetComponent<UnityEngine.UI.Text>().text;
    }

    [Fact]
    public void J16_DiamondPackIsGrantedOnlyByThePaidCallback()
    {
        Menu();
        int diamonds = GameBean.player_diamond;
        // Data row 1 is the one the shop shows as row1, so its buyNum and giveNum give the
        // expected grant.
        DataShopDiamond row = GameData.DATA_ShopDiamond[1];

        Press(LobbyRoot, "Menu/Shops/Diamond");
        Assert.Equal("10元", Label("Shop/diamondPanel/list/row1/rmb"));
        Assert.Equal("X" + row.buyNum, Label("Shop/diamondPanel/list/row1/item/num"));
        Press(LobbyRoot, "Shop/diamondPanel/list/row1/b_diamond_1"); // billing id 5
        // Letting a few frames pass gives any delayed grant time to appear; the balance must still
        // be unchanged, because billing answers unpaid.
        EngineLoop.Run(5);
        Assert.Equal(diamonds, GameBean.player_diamond);

        // The callback's id must match the pressed row's billing id. If buyNum were 100 and
        // giveNum 10, both the balance and the prompt would show 110.
        SDKControl._Instance.successCallBack(5);
        Assert.Equal(diamonds + row.buyNum + row.giveNum, GameBean.player_diamond);
        Assert.True(Prompted("购买成功" + (row.buyNum + row.giveNum) + "个钻石"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J17_GoldPackIsGrantedOnlyByThePaidCallback()
    {
        Menu();
        int gold = GameBean.player_gold;
        // Row 2 with billing id 9 is the same pack that J22's paid tap offer sells.
        DataShopGold2 row = GameData.Data_ShopGold2[2];

        Press(LobbyRoot, "Menu/Shops/Gold");
        Assert.Equal("20元", Label("Shop/goldPanel2/list/row2/rmb"));
        Press(LobbyRoot, "Shop/goldPanel2/list/row2/buy"); // billing id 9
        EngineLoop.Run(5);
        Assert.Equal(gold, GameBean.player_gold);

        SDKControl._Instance.successCallBack(9);
        Assert.Equal(gold + row.buyNum + row.giveNum, GameBean.player_gold);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void OfferPopupOrdersTheOfferedPack_ThePetPanelBuysOnlyWithEnoughDiamonds()
    {
        Menu(); // marketing is in use at the server
        // 50 is below the 100-diamond price asserted next, so the buy press opens the diamond
        // offer instead of unlocking the pet.
        GameBean.player_diamond = 50;
        Press(LobbyRoot, "Menu/Pet");
        Press(LobbyRoot, "Choose/Pets/Pet1"); // a locked pet: its panel
        Assert.Equal("100钻石", MarketingController.Instance.t_petPrice.text);

        Press(MainRoot, "PetView/Buy");
        Assert.True(Prompted("所需钻石不足！"));
        // -1 marks the pet as still locked; a successful buy later sets it to 0.
        Assert.Equal(-1, GameBean.player_petLv[1]);
        Assert.Equal("资费：20元", MarketingController.Instance.t_buyPrice.text);
        Press(MainRoot, "BuyView/Close");
        Assert.False(At(MainRoot, "BuyView").activeSelf);

        Press(MainRoot, "PetView/Buy");
        Press(MainRoot, "BuyView/Buy"); // the offered diamond pack: billing id 6
        Assert.False(At(MainRoot, "BuyView").activeSelf);
        Assert.Equal(50, GameBean.player_diamond);
        SDKControl._Instance.successCallBack(6); // the pack offered, not the shop's last row
        // Offer id 6 pays out data row 2, while the shop's row1 uses id 5 and data row 1.
        DataShopDiamond row = GameData.DATA_ShopDiamond[2];
        Assert.Equal(50 + row.buyNum + row.giveNum, GameBean.player_diamond);

        Press(MainRoot, "PetView/Buy");
        Assert.Equal(0, GameBean.player_petLv[1]);
        // Worked through: 50 + N diamonds after the pack, minus the 100-diamond price, leaves N -
        // 50, where N is buyNum + giveNum.
        Assert.Equal(row.buyNum + row.giveNum - 50, GameBean.player_diamond);
        Assert.False(At(MainRoot, "PetView").activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J18_VipBearIsUnlockedByThePaidCallbackAndItsGiftComesAgainAtLogin()
    {
        Menu();
        int gold = GameBean.player_gold;
        int diamonds = GameBean.player_diamond;

        Press(LobbyRoot, "Menu/Shops/Vip");
        Assert.Equal("资费：20元", Label("Shop/bear3/price/rmb"));
        Press(LobbyRoot, "Shop/bear3/buy"); // billing id 3
        EngineLoop.Run(5);
        Assert.Equal(-1, GameBean.player_Lv[2]);

        SDKControl._Instance.successCallBack(3);
        // 150 frames give the gift's items, handed out one every 0.5 s, time to all arrive before
        // the balances are checked.
        EngineLoop.Run(150); // the gift is handed out one item every 0.5 s
        Assert.Equal(0, GameBean.player_Lv[2]);
        Assert.Equal(gold + 800, GameBean.player_gold);
        Assert.Equal(diamonds + 80, GameBean.player_diamond);
        Assert.False(At(LobbyRoot, "Shop/bear3").activeSelf);

        // The login calendar's claim (J3) opens the VIP panel without its close button; its button hands out the gift.
        LobbyUIController.s_lobbyUIController.GetComponentInChildren<LoginControl>(true).openFirst();
        // This path hides the close button, so the buy button is the only way out, and pressing it
        // pays the gift without any billing callback.
        Assert.False(At(LobbyRoot, "Shop/bear3/close").activeSelf);
        Press(LobbyRoot, "Shop/bear3/buy");
        EngineLoop.Run(150);
        // 1600 is the 800-gold gift counted twice: once from the purchase and once from the login
        // claim.
        Assert.Equal(gold + 1600, GameBean.player_gold);
        Assert.Equal("成功购买VIP！", Label("Shop/showSucc/info"));
        Press(LobbyRoot, "Shop/showSucc/ok");
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J19_MonthlyCardIsBoughtFromTheMapByThePaidCallbackAndClaimedOncePerMonth()
    {
        StartGame();
        RunToLobby();
        // Find returns null here, which shows the lobby menu has no monthly-card button at all.
        Assert.Null(LobbyRoot.Find("Menu/Shops/Yueka")); // the map's button is the card's one entry
        OpenLevelMap();
        Press(LobbyRoot, "SelectLevelUI/TopBar/Yueka");
        Assert.False(At(LobbyRoot, "Shop/yueka/claim").activeSelf);
        Press(LobbyRoot, "Shop/yueka/buy"); // billing id 12
        EngineLoop.Run(5);
        // The flag stays 0 until the callback and becomes 1 only after it.
        Assert.Equal(0, GameBean.payYuekalibao);
        SDKControl._Instance.successCallBack(12);
        Assert.Equal(1, GameBean.payYuekalibao);
        int gold = GameBean.player_gold;
        int diamonds = GameBean.player_diamond;
        Press(LobbyRoot, "Shop/yueka/claim");
        EngineLoop.Run(150);
        Assert.Equal(gold + 30000, GameBean.player_gold);
        Assert.Equal(diamonds + 3000, GameBean.player_diamond);
        // After the claim the map hides its button, so the gift cannot be claimed twice in one
        // session.
        Assert.False(At(LobbyRoot, "SelectLevelUI/TopBar/Yueka").activeSelf);
        Assert.Contains("\"payYuekalibao\":\"1\"", Save);

        // Back in the lobby the same month the gift is not offered again; a claim of an earlier month opens it.
        StopGame();
        StartGame();
        RunToLobby();
        OpenLevelMap();
        Assert.False(At(LobbyRoot, "SelectLevelUI/TopBar/Yueka").activeSelf);
        // Moving the claim back one month and then saving through StopGame makes the next start
        // offer the gift again.
        GameBean.getYueka_Time = DateTime.Now.AddMonths(-1).ToString();
        StopGame();
        StartGame();
        RunToLobby();
        OpenLevelMap();
        Assert.True(At(LobbyRoot, "SelectLevelUI/TopBar/Yueka").activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J20_StarterPackIsBoughtOnlyByThePaidCallbackAndTheOtherPacksShowTheirPrices()
    {
        // Set before Menu so the game reads it at start; with it on, prices show as "￥n".
        GameServer.Switches[24] = 1; // prices shown as "￥n"
        Menu();
        Press(LobbyRoot, "Menu/Shops/Xinshou");
        Assert.Equal("￥0.1", Label("Shop/xinshou/rmbMohu"));
        Press(LobbyRoot, "Shop/xinshou/buy"); // billing id 11
        EngineLoop.Run(5);
        Assert.Equal(0, GameBean.payXinshoulibao);
        SDKControl._Instance.successCallBack(11);
        Assert.Equal(1, GameBean.payXinshoulibao);
        Assert.False(At(LobbyRoot, "Shop/xinshou").activeSelf);

        // The award box's offer in a level orders the same pack.
        MarketingController.Instance.p_awardView.SetActive(true); // as the opened box shows it (J46)
        Press(MainRoot, "AwardView/Buy");
        Assert.False(MarketingController.Instance.p_awardView.activeSelf);

        Press(LobbyRoot, "Menu/Shops/Wobi");
        Assert.Equal("￥1", Label("Shop/wobi/rmbMohu"));
        Press(LobbyRoot, "Shop/wobi/close");
        Press(LobbyRoot, "Menu/Shops/Daojulibao");
        Assert.True(At(LobbyRoot, "Shop/daojulibao/rmbMohu").activeSelf);
        Assert.Equal("￥10", Label("Shop/daojulibao/rmbMohu"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J22_TapForGoldPaysTheTapsAndItsPaidOfferOnlyByThePaidCallback()
    {
        Menu();
        GameObject panel = At(LobbyRoot, "GetGold/plane");
        Press(LobbyRoot, "Menu/Shops/GetGold");
        Assert.False(panel.activeSelf); // the server has the feature off

        ServerSwitchesOn(42);
        int gold = GameBean.player_gold;
        Press(LobbyRoot, "Menu/Shops/GetGold");
        Press(LobbyRoot, "GetGold/plane/tap");
        Assert.Equal("x50", Label("GetGold/plane/count"));
        // Frames are run until the pointer's round ends; only then does ok pay out the taps.
        EngineLoop.Run(260); // the pointer's 5 s round
        Press(LobbyRoot, "GetGold/plane/ok");
        Assert.Equal(gold + 50, GameBean.player_gold);
        Assert.False(panel.activeSelf);
        Assert.Contains("\"player_gold\":\"" + (gold + 50) + "\"", Save);

        // Tapping fast turns it into the paid offer (billing id 9).
        DataShopGold2 row = GameData.Data_ShopGold2[2];
        Press(LobbyRoot, "Menu/Shops/GetGold");
        // Three quick taps switch the panel to the paid offer; the count then shows the pack's
        // total instead of the tap gold.
        for (int i = 0; i < 3; i++) Press(LobbyRoot, "GetGold/plane/tap");
        EngineLoop.Run(2);
        Assert.True(At(LobbyRoot, "GetGold/plane/price").activeSelf);
        Assert.Equal("x" + (row.buyNum + row.giveNum), Label("GetGold/plane/count"));
        Press(LobbyRoot, "GetGold/plane/ok");
        EngineLoop.Run(5);
        Assert.Equal(gold + 50, GameBean.player_gold);

        SDKControl._Instance.successCallBack(9);
        // The expected total is the earlier 50, plus the pack's buy and gift amounts, plus a
        // further 150 credited with the paid callback.
        Assert.Equal(gold + 50 + row.buyNum + row.giveNum + 150, GameBean.player_gold);
        Assert.False(panel.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J27_NoticeAtLoginLeadsToTheRankings_TheWinnerFormRefusesAShortPhoneNumber()
    {
        Menu();
        // Closing here means the next start skips the calendar and asks for activities. Switch 33
        // and the winner entry are set afterwards, before that start.
        StopAfterTodaysLogin();
        GameServer.Switches[33] = 1; // the notice is asked for at login
        GameServer.AddWinner(SystemInfo.deviceUniqueIdentifier, "第1名：100元话费");
        StartGame();
        RunToLobby();
        EngineLoop.Run(5);

        Assert.True(At(LobbyRoot, "UIActivity/gonggao").activeSelf);
        // The game turns each '^' in the server's notice into a line break.
        Assert.Equal(GameServer.NoticeText.Replace("^", "\n"), Label("UIActivity/gonggao/infor"));
        Assert.Equal(GameServer.NoticeId, SDKControl.groupId);
        Assert.True(At(LobbyRoot, "UIActivity/zbsShuru").activeSelf);
        Assert.Equal("第1名：100元话费", Label("UIActivity/zbsShuru/mingci"));

        // A six-digit number is refused and the form stays open; the eleven-digit one below is
        // accepted and stored under SDKControl.uid.
        UIActivity.Instance.t_phoneNum.text = "138001";
        Press(LobbyRoot, "UIActivity/zbsShuru/send");
        Assert.True(Prompted("手机号长度错误！"));
        Assert.True(At(LobbyRoot, "UIActivity/zbsShuru").activeSelf);
        UIActivity.Instance.t_phoneNum.text = "13800138000";
        Press(LobbyRoot, "UIActivity/zbsShuru/send");
        EngineLoop.Run(5);
        Assert.False(At(LobbyRoot, "UIActivity/zbsShuru").activeSelf);
        Assert.True(Prompted("发送手机号码成功！"));
        Assert.Equal("13800138000", GameServer.Phones[SDKControl.uid]);

        Press(LobbyRoot, "UIActivity/gonggao/enter");
        Assert.False(At(LobbyRoot, "UIActivity/gonggao").activeSelf);
        Assert.True(At(LobbyRoot, "UIActivity/paihang").activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J28_RankingsShowMyPlaceAndTheWorldTopByTab_ARefreshIsThrottled()
    {
        // Worked ranks: 300 > 200 > 100 puts "me" second. Once Cid's 500 is added, "me" becomes
        // third and the world list has 4 rows.
        UploadScore("other-1", "Ann", 300);
        UploadScore("other-2", "Bob", 100);
        Menu();
        UploadScore(SDKControl.uid, "me", 200);
        Transform world = At(LobbyRoot, "UIActivity/paihang/scrollViewL/Content").transform;
        Transform mine = At(LobbyRoot, "UIActivity/paihang/scrollViewR/Content").transform;

        Press(LobbyRoot, "Menu/Shops/Activity");
        EngineLoop.Run(5);
        Assert.True(mine.gameObject.activeInHierarchy);
        // With three players, my list holds all three, and my own row sits in the middle at index
        // 1.
        Assert.Equal(3, mine.childCount);
        Assert.Equal("2", MySeverData.uds_myRank);
        Assert.Equal("200", MySeverData.uds_historyScore);
        Assert.Equal(GameBean.nickName, mine.GetChild(1).GetComponent<ItemPaiHang>().playerName.text);

        Switch(LobbyRoot, "UIActivity/paihang/tabs/world");
        Assert.True(world.gameObject.activeInHierarchy);
        Assert.False(mine.gameObject.activeInHierarchy);
        Assert.Equal("Ann", world.GetChild(0).GetComponent<ItemPaiHang>().playerName.text);
        Switch(LobbyRoot, "UIActivity/paihang/tabs/mine");
        Assert.True(mine.gameObject.activeInHierarchy);
        Assert.False(world.gameObject.activeInHierarchy);

        UploadScore("other-3", "Cid", 500);
        Press(LobbyRoot, "UIActivity/paihang/refresh");
        EngineLoop.Run(5);
        Assert.Equal(4, world.childCount);
        Assert.Equal("3", MySeverData.uds_myRank);
        // A second refresh right after the first is refused with a wait prompt.
        Press(LobbyRoot, "UIActivity/paihang/refresh");
        Assert.True(Prompted("请稍等片刻在刷新！"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J29_TheContestIsEnteredFromTheRankings_AnEndedOneIsRefused()
    {
        Menu();
        Press(LobbyRoot, "Menu/Shops/Activity");
        Press(LobbyRoot, "UIActivity/paihang/enter");
        Assert.True(UIActivity.isPlayZBS);
        // Waits up to 2000 frames for the process to reach the playing state after the contest is
        // entered.
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.gameing, 2000));
        EngineLoop.Run(2); // the scene activates once the bar is full
        Assert.Equal("Level_zbs", Application.loadedLevelName);
        Assert.Empty(EngineLoop.Exceptions);
        StopAfterTodaysLogin();

        GameServer.Switches[33] = 1;
        // A status of "1" tells the game that prizes are being given out, so entering the contest
        // is refused and play stays in the lobby.
        GameServer.NoticeStatus = "1"; // prizes are being given
        Menu();
        EngineLoop.Run(5);
        Press(LobbyRoot, "Menu/Shops/Activity");
        Press(LobbyRoot, "UIActivity/paihang/enter");
        Assert.True(Prompted("活动已经结束了！正在颁奖中！"));
        Assert.False(UIActivity.isPlayZBS);
        Assert.Equal((byte)BearProcessController.BearProcessState.lobby, ProcessState);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J30_QQCoinActivityIsClaimableOnceEnoughLevelsAreCleared()
    {
        GameServer.Switches[34] = 1; // the QQ-coin activity is asked for at login
        GameServer.QbState = "0";
        // The day label shows the part before '~'.
        GameServer.QbText = "5月1日-5月7日~通关2关^领取10Q币";
        // This sets the progress denominator to 2.
        GameServer.QbMapMax = "2";
        Menu();
        // A level state of 3 counts as cleared, giving 1/2. The later state of 1 on the second
        // level also counts, giving 2/2.
        GameBean.beanZhang[0].guan[0].state = 3;
        StopAfterTodaysLogin();
        Menu();
        EngineLoop.Run(5);
        Assert.True(At(LobbyRoot, "UIActivity/qqhuodong").activeSelf);
        Assert.Equal("5月1日-5月7日", Label("UIActivity/qqhuodong/day"));
        Assert.Equal("1/2", Label("UIActivity/qqhuodong/progress"));
        Assert.True(At(LobbyRoot, "UIActivity/qqhuodong/cannotClaim").activeSelf);
        Assert.False(At(LobbyRoot, "UIActivity/qqhuodong/claim").activeSelf);
        Press(LobbyRoot, "UIActivity/qqhuodong/close");

        GameBean.beanZhang[0].guan[1].state = 1;
        StopAfterTodaysLogin();
        Menu();
        EngineLoop.Run(5);
        Assert.Equal("2/2", Label("UIActivity/qqhuodong/progress"));
        Press(LobbyRoot, "UIActivity/qqhuodong/claim");
        // An empty QQ number is refused before anything is uploaded.
        Press(LobbyRoot, "UIActivity/qqshuruhaoma/confirm");
        Assert.True(Prompted("QQ号不能为空！"));
        UIActivity.Instance.qqNum.text = "123456789";
        Press(LobbyRoot, "UIActivity/qqshuruhaoma/confirm");
        EngineLoop.Run(5);
        Assert.True(Prompted("QQ号码上传成功！"));
        Assert.Equal("123456789", GameServer.QQs[SDKControl.uid]);
        Assert.False(At(LobbyRoot, "UIActivity/qqhuodong").activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J48_ALevelStartCountsTheGuideStepOnlyWhileAnalyticsIsActive()
    {
        StartGame();
        RunToLobby();
        // With the step at 2, the next level start counts as a guide step; it moves to 3, and that
        // value is saved.
        GameBean.talkingDataYinDaoStep = 2; // the next level start is a guide step
        EnterLevelFromLobby(0, 0);
        Assert.Equal(3, GameBean.talkingDataYinDaoStep);
        Assert.Contains("\"talkingDataYinDaoStep\":\"3\"", Save);
        StopGame();

        StartGame();
        RunToLobby();
        // Analytics is turned off before entering the level, so the step must stay at 2.
        TalkingDataControl.isActive = false;
        GameBean.talkingDataYinDaoStep = 2;
        EnterLevelFromLobby(0, 0);
        Assert.Equal(2, GameBean.talkingDataYinDaoStep);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void WithoutTheServerTheGameShowsItsOwnPromptsAndGoesOn()
    {
        // The server is stopped before the game starts, so every request fails, both ranking
        // fetches show their failure prompts, and the game still returns to the lobby.
        GameServer.Stop();
        Menu();
        Press(LobbyRoot, "Menu/Shops/Activity");
        EngineLoop.Run(5);
        Assert.True(Prompted("获取我的排行失败!"));
        Assert.True(Prompted("获取世界排行失败!"));

        Press(LobbyRoot, "UIActivity/paihang/close");
        EngineLoop.Run(50);
        Assert.Equal((byte)BearProcessController.BearProcessState.lobby, ProcessState);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
