/*
 * Forwards game analytics to the TalkingData SDK: account setup, virtual-currency charges and
 * rewards, item purchase and use, mission progress, and named custom events with string-keyed
 * parameters. Start opens the SDK session and registers a default account. Account stores the
 * account ID that ChargeRequest later builds order IDs from. The custom-event methods log their
 * data, build a fresh dictionary and pass it with a fixed event ID through SendEventData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameDataManager : UnitySingleton<GameDataManager>
{
    TDGAAccount m_account = null;
    string m_accountID = "";
    public string m_talkingDataID = "";
    public string m_channel = "";
    //--初始化部分
    // Use this for initialization
    void Start ()
    {
        m_talkingDataID = "YOUR_TALKINGDATA_APP_ID";
        m_channel = "Android";
        Debugger.Log("<color=#FF0000> [TalkingData] 初始化  TalkingData ID = {0} 登陆渠道 = {1} </color>", m_talkingDataID, m_channel);
        TalkingDataGA.OnStart(m_talkingDataID, m_channel);
        Debugger.Log("<color=#FF0000> [TalkingData] 初始化结束 </color>");
        // Registers the default account, because no arguments are passed: the device ID is the
        // account, the name is GUEST and the server is Single.
        UnitySingleton<GameDataManager>.Instance.Account();
    }

    //--用户账号
    //在登录、注册时调用
    public void Account(string accountID = "", string accountName = "", string serverName = "", string loginPlatform = "")
    {
        m_accountID = accountID;
        // A null or empty accountID falls back to the ID returned by TalkingDataGA.GetDeviceId.
        if (string.IsNullOrEmpty(accountID))
        {
            m_accountID = TalkingDataGA.GetDeviceId();
        }
        m_account = TDGAAccount.SetAccount(m_accountID);
        AccountType loginType = AccountType.REGISTERED;
        // string.Equals here is ordinal and case-sensitive, so only an exact match changes the
        // type; for example "wechat" or an empty platform stays REGISTERED.
        if (string.Equals(loginPlatform, "Wechat"))
        {
            loginType = AccountType.WEIXIN;
        }
        else if (string.Equals(loginPlatform, "FaceBook"))
        {
            loginType = AccountType.QQ;
        }
        m_account.SetAccountType(loginType);
        string _name = accountName;
        if (string.IsNullOrEmpty(_name))
            _name = "GUEST";
        m_account.SetAccountName(_name);

        // Age and level are always sent as 0 and gender as unknown; no parameter feeds them.
        int age = 0;
        m_account.SetAge(age);
        int level = 0;
        m_account.SetLevel(level);
        TalkingData.Gender gender = TalkingData.Gender.UNKNOW;
        m_account.SetGender(gender);
        string _serverName = serverName;
        if (string.IsNullOrEmpty(_serverName))
        {

            _serverName = "Single";
        }
        m_account.SetGameServer(_serverName);

        Debugger.Log("[TalkingData] 统计玩家帐户!! ID={0} Type={1} Name={2} Age={3} Level={4} Gender={5}> ServerName={6}", m_accountID,loginType,_name,age,level, gender.ToString(), _serverName);
    }

    //--充值相关

    //在充值请求发起前调用
    public string ChargeRequest(string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        // Order IDs take the form account-timestamp-N, with N from 0 to 99; if Account has not run
        // yet, m_accountID is empty and the ID begins with a dash.
        string timeStamp = Utility.Instance.GetTimeStamp();
        //如果发生订单ID重复，则在后面加上一个随机数
        string outTradeNo = string.Format("{0}-{1}-{2}", m_accountID, timeStamp, new System.Random().Next(0, 100));
        Debugger.Log("[TalkingData] 充值请求!! 订单号:{0} 购买内容:{1} 支付金额:{2} 金额类型:{3} 充值数量:{4} 支付渠道:{5}",outTradeNo, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
        TDGAVirtualCurrency.OnChargeRequest(outTradeNo, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);

        // ChargeSuccess takes an order ID; passing it this returned value ties the success report
        // to this request.
        return outTradeNo;
    }

    //在充值成功后调用
    public void ChargeSuccess(string orderID)
    {
        Debugger.Log("[TalkingData] 充值成功!! 订单号:{0}",orderID);
        TDGAVirtualCurrency.OnChargeSuccess(orderID);
    }

    /// <summary>
    /// Reports virtual currency that was given rather than bought, with reason as its label.
    /// </summary>
    public void Reward(double virtualCurrencyAmount, string reason)
    {
        Debugger.Log("[TalkingData] 追踪获赠的虚拟币!! 数量:{0} 获赠原因:{1}" , virtualCurrencyAmount, reason);
        TDGAVirtualCurrency.OnReward(virtualCurrencyAmount, reason);
    }

    //--商品购买相关

    //在商品购买成功调用
    public void ItemPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        Debugger.Log("[TalkingData] 记录付费点!! 商品:{0} 商品数量:{1} 商品单价:{2}" , item, itemNumber, priceInVirtualCurrency);
        // priceInVirtualCurrency is the unit price and itemNumber the quantity bought, matching
        // the log labels above.
        TDGAItem.OnPurchase(item, itemNumber, priceInVirtualCurrency);
    }

    //在玩家使用道具成功调用
    public void ItemUse(string item, int itemNumber)
    {
        Debugger.Log("[TalkingData] 消耗物品或服务等!! 商品:{0} 商品数量:{1}" , item, itemNumber);
        TDGAItem.OnUse(item, itemNumber);
    }

    //--任务相关
    //在关卡开始的时候调用
    public void MissionBegin(string missionId)
    {
        Debugger.Log("[TalkingData] 接受或进入!! 任务ID:{0}" , missionId);
        TDGAMission.OnBegin(missionId);
    }

    //在关卡通关后调用
    public void MissionCompleted(string missionId)
    {
        Debugger.Log("[TalkingData] 任务完成!! 任务ID:{0}" , missionId);
        TDGAMission.OnCompleted(missionId);
    }

    //--关卡失败调用
    public void MissionFailed(string missionId, string failedCause)
    {
        Debugger.Log("[TalkingData] 任务失败!! 任务ID:{0} 失败原因:{1}" , missionId, failedCause);
        TDGAMission.OnFailed(missionId, failedCause);
    }

    /// <summary>
    /// This is the single path for every custom event below: eventID names the event and each
    /// dictionary entry is sent as one key/value parameter.
    /// </summary>
    void SendEventData(string eventID, Dictionary<string, object> evt)
    {
        TalkingDataGA.OnEvent(eventID, evt);
    }

    /// <summary>
    /// Advertising.ShowAD calls this with the reason its own caller passed, which is empty by
    /// default.
    /// </summary>
    public void AdBegin(string reason)
    {
        // string.Format with no placeholders returns the text unchanged, so this is simply a fixed
        // event ID.
        String eventID = string.Format("点击广告 AdBegin");
        Dictionary<string, object> evt = new Dictionary<string, object>();
        evt.Add("原因", reason);
        Debugger.Log("[TalkingData] 点击广告!! eventID:{0} reason:{1}", eventID, reason);
        SendEventData(eventID, evt);
    }

    /// <summary>
    /// The ad provider wrapper calls this with "Finished", "Skipped" or "Failed".
    /// </summary>
    public void AdFinished(string result)
    {
        String eventID = string.Format("观看广告结束");
        Dictionary<string, object> evt = new Dictionary<string, object>();
        evt.Add("结果", result);
        Debugger.Log("[TalkingData] 广告结束!! eventID:{0} result:{1}", eventID, result);
        SendEventData(eventID, evt);
    }

    public void ShareBegin()
    {
        String eventID = string.Format("点击分享");
        Dictionary<string, object> evt = new Dictionary<string, object>();
        // Sent with an empty parameter dictionary, so only the event itself is recorded.
        Debugger.Log("[TalkingData] 点击分享!! eventID:{0}", eventID);
        SendEventData(eventID, evt);
    }

    public void ShareFinished(string state, string platform)
    {
        String eventID = string.Format("分享成功");
        Dictionary<string, object> evt = new Dictionary<string, object>();
        evt.Add("分享结果", state);
        evt.Add("分享平台", platform);
        Debugger.Log("[TalkingData] 分享成功!! eventID:{0} 分享结果:{1} 分享平台:{2}", eventID, state, platform);
        SendEventData(eventID, evt);
    }

    public void GameItemReceived(string item, int itemNumber, string reason)
    {
        String eventID = string.Format("获得道具（不包括游戏代币）");
        Dictionary<string, object> evt = new Dictionary<string, object>();
        evt.Add("道具", item);
        // The count is stored as a string here, as in GameItemUsed and ReceivedGift.
        evt.Add("数量", itemNumber.ToString());
        evt.Add("原因", reason);
        Debugger.Log("[TalkingData] 获得道具!! eventID:{0} 道具:{1} 获得数量:{2} 获得原因:{3}", eventID, item, itemNumber, reason);
        SendEventData(eventID, evt);
    }

    public void GameItemUsed(string item, int itemNumber, string reason)
    {
        String eventID = "消费道具（不包括游戏代币）";
        Dictionary<string, object> evt = new Dictionary<string, object>();
        evt.Add("道具", item);
        evt.Add("数量", itemNumber.ToString());
        evt.Add("原因", reason);
        Debugger.Log("[TalkingData] 消费道具!! eventID:{0} 道具:{1} 消耗数量:{2} 消耗原因:{3} ", eventID, item, itemNumber, reason);
        SendEventData(eventID, evt);
    }

    public void CharNamed(string name)
    {
        String eventID = string.Format("玩家起名");
        Dictionary<string, object> evt = new Dictionary<string, object>();
        evt.Add("玩家名", name);
        Debugger.Log("[TalkingData] 玩家起名!! eventID:{0} 玩家名:{1}", eventID, name);
        SendEventData(eventID, evt);
    }

    public void CharRenamed(string name)
    {
        String eventID = string.Format("玩家改名");
        Dictionary<string, object> evt = new Dictionary<string, object>();
        evt.Add("玩家新名字", name);
        Debugger.Log("[TalkingData] 玩家改名!! eventID:{0} 玩家名:{1}", eventID, name);
        SendEventData(eventID, evt);
    }

    public void LuckyDraw(string itemName, int count)
    {
        String eventID = "抽奖";
        Dictionary<string, object> evt = new Dictionary<string, object>();
        evt.Add("道具名", itemName);
        // Unlike the other events, this count goes in as a boxed int, not a string.
        evt.Add("道具数量", count);
        Debugger.Log("[TalkingData] 抽奖记录!! eventID:{0} 道具名:{1}  道具数量:{2}", eventID, itemName ,count);
        SendEventData(eventID, evt);
    }

    public void ReceivedGift(bool isTriple)
    {
        String eventID = "礼包";
        // isTriple true records the multiplier "3"; false records "1".
        int count = isTriple ? 3: 1;
        Dictionary<string, object> evt = new Dictionary<string, object>();
        evt.Add("奖励倍数", count.ToString());
        Debugger.Log("[TalkingData] 礼包记录!! eventID:{0} 奖励倍数:{1}", eventID, count);
        SendEventData(eventID, evt);
    }
}
