/*
 * Sends game analytics to TalkingData through static helpers. initTD starts the session and sets
 * an anonymous account keyed to the device ID. Most other helpers build a one-entry dictionary,
 * from the lookup tables below or from caller strings, and send it under one EVNETS category.
 * Every helper returns early when isActive is false. onPay records a charge request and keeps its
 * order ID so that onPaySuccess can confirm it, so the two must be called in that order.
 * Tutorial-step tracking advances a counter in GameBean and saves it through GameDataController.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TalkingDataControl : MonoBehaviour
{
    private static TDGAAccount account;

    public static bool isActive = true;

    private static string[] EVNETS = new string[] { "计费点点击的次数", "每日任务任务完成数", "每日任务活跃领取数", "成就的完成数", "熊的解锁", "熊的等级", "宠物的解锁", "宠物的等级", "道具的购买次数", "复活的次数", "体力购买的次数", "引导步数" };

    private static string[] EVENT_NAME = new string[] { "购买熊2", "购买熊4", "领取全部奖励", "购买VIP", "购买钻石1", "购买钻石2", "购买钻石3", "购买金币1", "购买金币2", "购买金币3", "道具礼包", "新手礼包", "至尊会员", "复活", "体力购买", "熊1", "熊2", "熊3", "熊4", "宠物1", "宠物2", "宠物3", "宠物4", "完成每日任务", "领取活跃", "完成成就" };

    /// <summary>
    /// payPrice and payName are parallel arrays of 15 entries, and onPay reads both at the same
    /// payID.
    /// </summary>
    private static double[] payPrice = new double[] { 10, 20, 20, 20, 4, 10, 20, 4, 10, 20, 10, 0.1, 10, 25, 1 };

    private static string[] payName = new string[] { "购买熊2", "购买熊4", "领取全部奖励", "购买VIP", "购买钻石1", "购买钻石2", "购买钻石3", "购买金币1", "购买金币2", "购买金币3", "道具礼包", "新手礼包", "至尊会员", "购买熊5", "沃币礼包" };

    /// <summary>
    /// Holds only the latest order ID, so a second onPay before onPaySuccess replaces the earlier
    /// request's ID.
    /// </summary>
    private static string orderID = string.Empty;

    private static string[] yindaoStr = new string[] { "第一次进入主菜单", "第一次进入选关", "第一次进入第一关", "第一次完成第一关", "第一次进入第二关" };

    public static void initTD(string cid)
    {
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", cid);
        account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        account.SetAccountType(AccountType.ANONYMOUS);
    }

    public static void OnEvent(int eventsID, int eventNameID)
    {
        if (!isActive) return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // The value is always "1". eventNameID must be 0–25 and eventsID 0–11, or the array read
        // throws IndexOutOfRangeException.
        dic.Add(EVENT_NAME[eventNameID], "1");
        TalkingDataGA.OnEvent(EVNETS[eventsID], dic);
    }

    void OnDestroy()
    {
        if (!isActive) return;
        TalkingDataGA.OnEnd();
        Debug.Log("onDestroy");
    }

    /// <summary>
    /// 计费点
    /// </summary>
    public static void onEvent_Jifei(int eventID, int index)
    {
        if (!isActive) return;
        // The same index reads EVENT_NAME and payName, so only 0–14 is valid. For example, index 3
        // names the same item in both arrays and reports a price of 20.
        OnEvent(eventID, index);
        onPay(index);
    }

    public static void onEvent_RenWuZhuangTai(int eventID, string eventName, int lv)
    {
        if (!isActive) return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // lv is zero-based, so lv 0 is reported as level 1.
        dic.Add(eventName, "等级：" + (lv + 1));
        TalkingDataGA.OnEvent(EVNETS[eventID], dic);
    }

    public static void onPay(int payID)
    {
        if (!isActive) return;
        // Appending the current tick count to the device ID keeps repeated requests from one
        // device distinct.
        orderID = TalkingDataGA.GetDeviceId() + DateTime.Now.Ticks;
        // Every item uses CNY, a fixed virtual amount of 100 and payment type "PT". Only the name
        // and price vary with payID.
        TDGAVirtualCurrency.OnChargeRequest(orderID, payName[payID], payPrice[payID], "CNY", 100, "PT");
    }

    public static void onPaySuccess()
    {
        if (!isActive) return;
        TDGAVirtualCurrency.OnChargeSuccess(orderID);
    }

    public static void onBegin(string missionId)
    {
        if (!isActive) return;
        // Step 2 is logged on entering any mission. Step 4 is logged only when zhangIndex is 0 and
        // guanIndex is 1. Because onStep advances the counter, each step is logged once.
        if (GameBean.talkingDataYinDaoStep == 2)
        {
            onStep();
        }
        else if (GameBean.talkingDataYinDaoStep == 4 && GameBean.zhangIndex == 0 && GameBean.guanIndex == 1)
        {
            onStep();
        }
        TDGAMission.OnBegin(missionId);
    }

    public static void onCompleted(string missionId)
    {
        if (!isActive) return;
        // Step 3 is logged when a mission completes, which moves the counter to 4.
        if (GameBean.talkingDataYinDaoStep == 3)
        {
            onStep();
        }
        TDGAMission.OnCompleted(missionId);
    }

    public static void onFailed(string missionId, string cause)
    {
        if (!isActive) return;
        TDGAMission.OnFailed(missionId, cause);
    }

    public static void onBuyItem(string eventName, string price)
    {
        if (!isActive) return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(eventName, price);
        // These helpers use fixed array indexes, so reordering EVNETS or EVENT_NAME changes what
        // they report.
        TalkingDataGA.OnEvent(EVNETS[8], dic);
    }

    public static void onReborn(string str)
    {
        if (!isActive) return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(EVENT_NAME[13], str);
        TalkingDataGA.OnEvent(EVNETS[9], dic);
    }

    public static void onBuyPower(string str)
    {
        if (!isActive) return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(EVENT_NAME[14], str);
        TalkingDataGA.OnEvent(EVNETS[10], dic);
    }

    public static void onDayMission(string missionName)
    {
        if (!isActive) return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(EVENT_NAME[23], missionName);
        TalkingDataGA.OnEvent(EVNETS[1], dic);
    }

    public static void onDayMissionHuoyue(string missionName)
    {
        if (!isActive) return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(EVENT_NAME[24], missionName);
        TalkingDataGA.OnEvent(EVNETS[2], dic);
    }

    public static void onChengjiu(string missionName)
    {
        if (!isActive) return;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(EVENT_NAME[25], missionName);
        TalkingDataGA.OnEvent(EVNETS[3], dic);
    }

    /// <summary>
    /// 引导步数
    /// </summary>
    public static void onStep()
    {
        if (!isActive) return;
        // Once all five yindaoStr entries have been sent, the counter stays at 5 and nothing more
        // is logged.
        if (GameBean.talkingDataYinDaoStep >= yindaoStr.Length) return;
        // In the Windows editor nothing is sent and the counter does not advance.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add(EVNETS[11], yindaoStr[GameBean.talkingDataYinDaoStep]);
            TalkingDataGA.OnEvent(EVNETS[11], dic);
            // The counter is saved right after it advances, so a step survives a restart and is
            // not sent again.
            GameBean.talkingDataYinDaoStep++;
            GameDataController.s_gameDataController.localDataController.SaveLocalBean();
        }
    }
}
