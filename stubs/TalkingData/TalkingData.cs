// Stand-in for the TalkingData Game Analytics SDK (TalkingDataGA, TDGAAccount, AccountType,
// TDGAMission, TDGAVirtualCurrency; the SDK is not available here). Analytics only: every call is
// accepted and does nothing; GetDeviceId returns an id that is the same on every run.
using System;
using System.Collections.Generic;

public class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
    }

    public static void OnEnd()
    {
    }

    /// <summary>A stable id for this machine and user (no device exists).</summary>
    public static string GetDeviceId()
    {
        string seed = Environment.MachineName + "/" + Environment.UserName;
        uint h = 2166136261;
        foreach (char c in seed) h = (h ^ c) * 16777619;
        return "td-" + h.ToString("x8");
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
    }
}

public enum AccountType
{
    ANONYMOUS = 0,
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        return new TDGAAccount();
    }

    public void SetAccountType(AccountType type)
    {
    }
}

public class TDGAMission
{
    public static void OnBegin(string missionId)
    {
    }

    public static void OnCompleted(string missionId)
    {
    }

    public static void OnFailed(string missionId, string cause)
    {
    }
}

public class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
    }

    public static void OnChargeSuccess(string orderId)
    {
    }
}
