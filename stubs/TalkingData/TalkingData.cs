// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, AccountType,
// TalkingData.Gender, TDGAVirtualCurrency, TDGAItem, TDGAMission): an analytics service is not
// rebuilt. Each report is kept, in order, in TalkingDataGA.Reports instead of being uploaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalkingData
{
    public enum Gender
    {
        UNKNOW = 0,
        MALE = 1,
        FEMALE = 2,
    }
}

public enum AccountType
{
    ANONYMOUS = 0,
    REGISTERED = 1,
    SINA_WEIBO = 2,
    QQ = 3,
    QQ_WEIBO = 4,
    ND91 = 5,
    WEIXIN = 6,
}

public static class TalkingDataGA
{
    static readonly List<string> s_reports = new List<string>();
    /// <summary>
    /// A new random identifier is made each time the process starts, so it changes between runs,
    /// unlike the SDK, which reports an identifier tied to the device.
    /// </summary>
    static readonly string s_deviceId = Guid.NewGuid().ToString("N");

    /// <summary>The reports made so far, oldest first.</summary>
    public static string[] Reports
    {
        get
        {
            lock (s_reports)
                return s_reports.ToArray();
        }
    }

    internal static void Report(string text)
    {
        lock (s_reports)
            s_reports.Add(text);
    }

    public static void OnStart(string appId, string channelId)
    {
        Report("start " + appId + " " + channelId);
    }

    public static string GetDeviceId()
    {
        return s_deviceId;
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Report("event " + actionId + " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}

public class TDGAAccount
{
    readonly string m_accountId;

    TDGAAccount(string accountId)
    {
        m_accountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Report("account " + accountId);
        return new TDGAAccount(accountId);
    }

    void Set(string field, object value)
    {
        TalkingDataGA.Report("account " + m_accountId + " " + field + "=" + value);
    }

    public void SetAccountType(AccountType type)
    {
        Set("type", type);
    }

    public void SetAccountName(string accountName)
    {
        Set("name", accountName);
    }

    public void SetAge(int age)
    {
        Set("age", age);
    }

    public void SetLevel(int level)
    {
        Set("level", level);
    }

    public void SetGender(TalkingData.Gender gender)
    {
        Set("gender", gender);
    }

    public void SetGameServer(string gameServer)
    {
        Set("server", gameServer);
    }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        TalkingDataGA.Report("charge request " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        TalkingDataGA.Report("charge success " + orderId);
    }

    public static void OnReward(double virtualCurrencyAmount, string reason)
    {
        TalkingDataGA.Report("reward " + virtualCurrencyAmount + " " + reason);
    }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        TalkingDataGA.Report("purchase " + item + " " + itemNumber + " " + priceInVirtualCurrency);
    }

    public static void OnUse(string item, int itemNumber)
    {
        TalkingDataGA.Report("use " + item + " " + itemNumber);
    }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        TalkingDataGA.Report("mission begin " + missionId);
    }

    public static void OnCompleted(string missionId)
    {
        TalkingDataGA.Report("mission completed " + missionId);
    }

    public static void OnFailed(string missionId, string cause)
    {
        TalkingDataGA.Report("mission failed " + missionId + " " + cause);
    }
}
