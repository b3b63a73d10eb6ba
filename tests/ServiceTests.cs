using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>
/// Purchases, server activities and analytics: J16-J20, J22, J27-J30, J48, and the game without its
/// server. Each test starts the game's server stand-in on a free port and points the game's setting
/// (BEAR_SERVER_URL) at it before the game starts. Billing answers unpaid; only the test's own call
/// of SDKControl.successCallBack reports a payment.
/// </summary>
public class ServiceTests : GameTest, IDisposable
{
    public ServiceTests()
    {
        GameServer.Start(0);
        Environment.SetEnvironmentVariable("BEAR_SERVER_URL", GameServer.Url);
    }

    public new void Dispose()
    {
        GameServer.Stop();
        Environment.SetEnvironmentVariable("BEAR_SERVER_URL", null);
        base.Dispose();
    }

    /// <summary>Starts the game and runs to the lobby; what the tests check starts there.</summary>
    static void Lobby()
    {
        StartGame();
        RunToLobby();
        EngineLoop.Exceptions.Clear();
    }

    /// <summary>The prompt texts on screen.</summary>
    static List<string> Prompts()
    {
        List<string> texts = new List<string>();
        Transform layer = BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.transform.GetChild(0);
        foreach (PromptItem item in layer.GetComponentsInChildren<PromptItem>())
        {
            texts.Add(item.m_description.text);
        }
        return texts;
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
            FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["uid"] = uid, ["nickname"] = nickname, ["score"] = score.ToString(), ["feijiID"] = "0", ["newZbs"] = "0",
            });
            client.PostAsync(GameServer.Url + "/bear/rank/newScore.do", form).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
    }

    [Fact]
    public void J16_BuyDiamondsIsGrantedOnlyByThePaidCallback()
    {
        Lobby();
        int diamonds = GameBean.player_diamond;
        DataShopDiamond row = GameData.DATA_ShopDiamond[1];

        Shop.Instance.buyDiamond(new GameObject("b_diamond_1")); // billing id 5
        EngineLoop.Run(5);
        Assert.Equal(diamonds, GameBean.player_diamond);

        SDKControl._Instance.successCallBack(5);
        Assert.Equal(diamonds + row.buyNum + row.giveNum, GameBean.player_diamond);
        Assert.Contains("购买成功" + (row.buyNum + row.giveNum) + "个钻石", Prompts());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J17_BuyGoldGrantsTheBoughtPackOnlyByThePaidCallback()
    {
        Lobby();
        int gold = GameBean.player_gold;
        DataShopGold2 row = GameData.Data_ShopGold2[2];

        Shop.Instance.BuyGold2(2); // billing id 9
        EngineLoop.Run(5);
        Assert.Equal(gold, GameBean.player_gold);

        SDKControl._Instance.successCallBack(9);
        Assert.Equal(gold + row.buyNum + row.giveNum, GameBean.player_gold);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J18_VipBearIsUnlockedByThePaidCallbackAndItsGiftComesAgainAtLogin()
    {
        Lobby();
        int gold = GameBean.player_gold;
        int diamonds = GameBean.player_diamond;

        Shop.Instance.OpenBear3Panel(false);
        Shop.Instance.BuyBear3(); // billing id 3
        EngineLoop.Run(5);
        Assert.Equal(-1, GameBean.player_Lv[2]);

        SDKControl._Instance.successCallBack(3);
        EngineLoop.Run(150); // the gift is handed out one item every 0.5 s
        Assert.Equal(0, GameBean.player_Lv[2]);
        Assert.Equal(gold + 800, GameBean.player_gold);
        Assert.Equal(diamonds + 80, GameBean.player_diamond);

        // A later login claim opens the VIP panel; its button hands out the daily gift.
        LobbyUIController.s_lobbyUIController.GetComponentInChildren<LoginControl>(true).openFirst();
        Assert.True(Shop.Instance.m_shopBear3.activeSelf);
        Shop.Instance.BuyBear3();
        EngineLoop.Run(150);
        Assert.Equal(gold + 1600, GameBean.player_gold);
        Assert.Equal("成功购买VIP！", Shop.Instance.t_buySuccInfor.text);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J19_MonthlyCardIsBoughtByThePaidCallbackAndClaimedOncePerMonth()
    {
        Lobby();
        Shop shop = Shop.Instance;
        shop.openYuekaPlane();
        Assert.True(shop.b_buy_yueka.activeSelf);
        Assert.False(shop.b_lingqu_yueka.activeSelf);

        shop.buyYueka(); // billing id 12
        EngineLoop.Run(5);
        Assert.Equal(0, GameBean.payYuekalibao);

        SDKControl._Instance.successCallBack(12);
        Assert.Equal(1, GameBean.payYuekalibao);
        Assert.True(shop.b_lingqu_yueka.activeSelf);
        Assert.True(Shop.getYueDays());

        int gold = GameBean.player_gold;
        int diamonds = GameBean.player_diamond;
        shop.lingquYueka();
        EngineLoop.Run(150);
        Assert.Equal(gold + 30000, GameBean.player_gold);
        Assert.Equal(diamonds + 3000, GameBean.player_diamond);
        Assert.False(Shop.getYueDays()); // claimed this month: not again before the next
        Assert.Contains("\"payYuekalibao\":\"1\"", PlayerPrefs.GetString("localbean"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J20_StarterPackIsOfferedUntilPaidAndTheOtherPacksShowTheirPrices()
    {
        Lobby();
        Shop shop = Shop.Instance; // the loading fetched the server's switches: marketing in use, no switch on
        MarketingController.Instance.OpenYingXiaoAtFirstEnterGame();
        Assert.True(shop.p_xinshoulibao.activeSelf);
        Assert.Equal("0.1元", shop.xinRmb_.text);

        MarketingController.Instance.unlock(11);
        EngineLoop.Run(5);
        Assert.Equal(0, GameBean.payXinshoulibao);

        SDKControl._Instance.successCallBack(11);
        Assert.Equal(1, GameBean.payXinshoulibao);
        Assert.False(shop.p_xinshoulibao.activeSelf);
        MarketingController.Instance.OpenYingXiaoAtFirstEnterGame();
        Assert.False(shop.p_xinshoulibao.activeSelf); // bought: not offered again

        shop.openWobiPlane();
        Assert.Equal("1元", shop.t_RMB_wobilibao.text);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J22_TapForGoldPaysTheTapsAndItsPaidOfferOnlyByThePaidCallback()
    {
        Lobby();
        GetGoldControl tap = GetGoldControl.instance;
        tap.open();
        Assert.False(tap.p_planeBlack.activeSelf); // the server has the feature off

        ServerSwitchesOn(42);
        int gold = GameBean.player_gold;
        tap.open();
        Assert.True(tap.p_planeBlack.activeSelf);
        tap.click();
        tap.buy();
        Assert.Equal(gold + 50, GameBean.player_gold);
        Assert.False(tap.p_planeBlack.activeSelf);
        Assert.Contains("\"player_gold\":\"" + (gold + 50) + "\"", PlayerPrefs.GetString("localbean"));

        // Tapping fast turns it into the paid offer (billing id 9).
        tap.open();
        tap.click(); tap.click(); tap.click();
        EngineLoop.Run(2);
        Assert.True(tap.t_price.activeSelf);
        tap.buy();
        EngineLoop.Run(5);
        Assert.Equal(gold + 50, GameBean.player_gold);

        SDKControl._Instance.successCallBack(9);
        DataShopGold2 row = GameData.Data_ShopGold2[2];
        Assert.Equal(gold + 50 + row.buyNum + row.giveNum + 150, GameBean.player_gold);
        Assert.False(tap.p_planeBlack.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J27_NoticeAndWinnerFormRefuseAShortPhoneNumber()
    {
        Lobby();
        GameServer.AddWinner(SDKControl.uid, "第1名：100元话费");
        UIActivity activity = UIActivity.Instance;

        MySeverData.Instance().http_Notice();
        EngineLoop.Run(5);
        Assert.True(activity.p_gonggao.activeSelf);
        Assert.Equal(GameServer.NoticeText.Replace("^", "\n"), activity.t_infor.text);
        Assert.Equal(GameServer.NoticeId, SDKControl.groupId);
        Assert.True(activity.p_zbsShuru.activeSelf);
        Assert.Equal("第1名：100元话费", activity.t_mingci.text);

        activity.t_phoneNum.text = "138001";
        activity.sendPhoneNum();
        Assert.Contains("手机号长度错误！", Prompts());
        Assert.True(activity.p_zbsShuru.activeSelf);

        activity.t_phoneNum.text = "13800138000";
        activity.sendPhoneNum();
        EngineLoop.Run(5);
        Assert.False(activity.p_zbsShuru.activeSelf);
        Assert.Contains("发送手机号码成功！", Prompts());
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J28_RankingsShowMyRankAndTheWorldTopAndRefuseASensitiveName()
    {
        UploadScore("other-1", "Ann", 300);
        UploadScore("other-2", "Bob", 100);
        Lobby();
        UploadScore(SDKControl.uid, "me", 200);
        UIActivity activity = UIActivity.Instance;

        activity.openPaihang();
        activity.RefreshRank();
        EngineLoop.Run(5);
        Transform world = activity.scrollViewL.transform.GetChild(0);
        Assert.Equal(3, world.childCount);
        Assert.Equal("Ann", world.GetChild(0).GetComponent<ItemPaiHang>().playerName.text);
        Assert.Equal("2", MySeverData.uds_myRank);
        Assert.Equal("200", MySeverData.uds_historyScore);

        string name = GameBean.nickName;
        activity.t_mName.text = "xbadwordx";
        activity.changeName();
        Assert.Contains("存在敏感字不能使用，请修改！", Prompts());
        Assert.Equal(name, GameBean.nickName);

        activity.t_mName.text = "Tom";
        activity.changeName();
        Assert.Equal("Tom", world.GetChild(1).GetComponent<ItemPaiHang>().playerName.text);
        Assert.Contains("\"nickName\":\"Tom\"", PlayerPrefs.GetString("localbean"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J29_ContestLevelUploadsItsScoreAndAnEndedContestIsRefused()
    {
        GameServer.NoticeStatus = "1"; // prizes are being given
        Lobby();
        MySeverData.Instance().http_Notice();
        EngineLoop.Run(5);
        UIActivity.Instance.enterGame();
        Assert.Contains("活动已经结束了！正在颁奖中！", Prompts());
        Assert.False(UIActivity.isPlayZBS);

        StopGame();
        GameServer.NoticeStatus = "0";
        Lobby();
        UIActivity.Instance.enterGame();
        Assert.True(EngineLoop.RunUntil(() => ProcessState == (byte)BearProcessController.BearProcessState.gameing, 2000));
        EngineLoop.Run(2); // the scene activates once the bar is full
        Assert.Equal("Level_zbs", Application.loadedLevelName);

        GameingUIController.Instance.addScores(150);
        MySeverData.Instance().http_getNewScore(GameingUIController.Instance.zbs_scores.ToString(), "");
        EngineLoop.Run(5);
        Assert.Equal("150", MySeverData.uds_currentScore);
        Assert.Equal("1", MySeverData.uds_myRank);
        Assert.True(GameingUIController.Instance.p_tiaozhanEnd.activeSelf);
        Assert.Contains("上传积分成功!", Prompts());
    }

    [Fact]
    public void J30_QQCoinActivityIsClaimableOnceEnoughLevelsAreCleared()
    {
        GameServer.QbState = "0";
        GameServer.QbText = "5月1日-5月7日~通关2关^领取10Q币";
        GameServer.QbMapMax = "2";
        Lobby();
        UIActivity activity = UIActivity.Instance;

        MySeverData.Instance().http_getQB();
        EngineLoop.Run(5);
        Assert.True(activity.p_qqhuodong.activeSelf);
        Assert.Equal("5月1日-5月7日", activity.t_qqDay.text);
        Assert.Equal("0/2", activity.t_qqProgress.text);
        Assert.True(activity.b_bunenglingqu.activeSelf);
        Assert.False(activity.b_lingqu.activeSelf);

        GameBean.beanZhang[0].guan[0].state = 3;
        GameBean.beanZhang[0].guan[1].state = 1;
        MySeverData.Instance().http_getQB();
        EngineLoop.Run(5);
        Assert.Equal("2/2", activity.t_qqProgress.text);
        Assert.True(activity.b_lingqu.activeSelf);

        activity.qqLingqu();
        activity.qqNum.text = "";
        activity.qqQueren();
        Assert.Contains("QQ号不能为空！", Prompts());
        activity.qqNum.text = "123456789";
        activity.qqQueren();
        EngineLoop.Run(5);
        Assert.Contains("QQ号码上传成功！", Prompts());
        Assert.False(activity.p_qqhuodong.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void J48_MissionClaimReportsToAnalyticsAndGuideStepsAreCountedOnlyWhenActive()
    {
        Lobby();
        GameBean.beanDayMission[0].state = 1; // today's first mission is done
        LobbyUIController lobby = LobbyUIController.s_lobbyUIController;
        lobby.initRenwuChengjiu();
        lobby.awardRenwu(lobby.renwuContent.GetChild(0).gameObject);
        EngineLoop.Run(100);
        Assert.Equal(2, GameBean.beanDayMission[0].state);

        GameBean.talkingDataYinDaoStep = 2; // the next level start is a guide step
        TalkingDataControl.onBegin("1_1");
        Assert.Equal(3, GameBean.talkingDataYinDaoStep);
        Assert.Contains("\"talkingDataYinDaoStep\":\"3\"", PlayerPrefs.GetString("localbean"));

        TalkingDataControl.isActive = false;
        try
        {
            TalkingDataControl.onCompleted("1_1");
            Assert.Equal(3, GameBean.talkingDataYinDaoStep);
        }
        finally
        {
            TalkingDataControl.isActive = true;
        }
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void WithoutTheServerTheGameShowsItsOwnPromptsAndGoesOn()
    {
        GameServer.Stop();
        Lobby();
        UIActivity activity = UIActivity.Instance;

        MySeverData.Instance().http_Notice();
        activity.openPaihang();
        activity.RefreshRank();
        EngineLoop.Run(5);
        Assert.Contains("获取公告失败!", Prompts());
        Assert.Contains("获取我的排行失败!", Prompts());
        Assert.False(activity.p_gonggao.activeSelf);

        activity.closePaihang();
        EngineLoop.Run(50);
        Assert.Equal((byte)BearProcessController.BearProcessState.lobby, ProcessState);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
