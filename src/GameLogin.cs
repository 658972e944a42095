using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// The login layer between the game and the channel SDK (SDKInterface). It reads the channel and
/// server list settings, passes the game's requests to the SDK and turns the SDK's answers into
/// the ILoginSDKInterface and IPaySDKInterface callbacks. Login answers are queued and handed over
/// on the main thread in OnUpdate, once the Login state's screens have started; billing answers go
/// straight to the pay callbacks, since paying happens outside the Login state.
/// </summary>
public class GameLogin
{
    #region 配置
    const string m_channelPath = "Config/Channel";
    const string m_serverListPath = "Config/ServerList";
    /// <summary>PlayerPrefs key of the server picked last.</summary>
    const string m_lastServerKey = "GameLogin_LastServer";

    /// <summary>Config/Channel.json: the channel's login screen and name.</summary>
    class ChannelSetting
    {
        public CHANNEL_UI ChannelUI { get; set; }
        public CHANNEL_NAME ChannelName { get; set; }
    }

    /// <summary>Config/ServerList.json: the server used when none was picked, and the zones.</summary>
    class ServerListSetting
    {
        public int LastServer { get; set; }
        public GameZone[] Zones { get; set; }
    }
    #endregion

    ILoginSDKInterface m_login;
    IPaySDKInterface m_pay;

    CHANNEL_UI m_channelUI = CHANNEL_UI.Show;
    CHANNEL_NAME m_channelName = CHANNEL_NAME.CHANNEL_NAME_ANDROID;
    GameZone[] m_zones;
    int m_settingLastServer;
    int m_currentServer;

    /// <summary>Name and password the last SDK_LAST_LOGIN_INFO carried, for SDK_REQ_LOGIN.</summary>
    string m_lastUserName = "";
    string m_lastPassword = "";

    /// <summary>Login answers waiting for the next OnUpdate.</summary>
    readonly Queue<LoginDelegate> m_answers = new Queue<LoginDelegate>();

    public CHANNEL_UI ChannelUI
    {
        get { return m_channelUI; }
    }

    public CHANNEL_NAME ChannelName
    {
        get { return m_channelName; }
    }

    /// <summary>Set once the game server has accepted the account login.</summary>
    public bool EnterGameFlag { get; set; }

    public GameLogin()
    {
        GameSystem.EventMgr.AddListener((int)ELoginEvent.SDK_LAST_LOGIN_INFO, LastLoginInfo);
        GameSystem.EventMgr.AddListener((int)ELoginEvent.SDK_REQ_LOGIN, ReqLogin);

        SDKInterface sdk = SDKInterface.Instance;
        sdk.Initialized = () => Post(() => m_login.LoginInitialized());
        sdk.RegisterSucceeded = (name, pwd) => Post(() => m_login.RegisterSuccess(new RegisterParams() { UserName = name, Password = pwd }));
        sdk.RegisterFailed = (msg) => Post(() => m_login.RegisterFailed(msg));
        sdk.LoginSucceeded = (user) => Post(() => LoginAnswered(user));
        sdk.LoginFailed = (msg) => Post(() => m_login.LoginFailed(msg));
        sdk.BindSucceeded = (platform) => Post(() => m_login.BindSucceeded());
        sdk.BindFailed = (msg) => Post(() => m_login.BindFailed(msg));
        sdk.BindFailedBinded = (msg) => Post(() => m_login.BindFailedBinded(msg));
        sdk.LogoutSucceeded = (name, pwd) => Post(() => LogoutAnswered(name, pwd));
        sdk.PaySucceeded = (orderId) => m_pay.PaySuccess();
        sdk.PayFailed = (orderId, msg) => m_pay.PayFailed(msg);
    }

    #region 启动
    /// <summary>
    /// Keeps the callbacks, reads the settings, and reports the last used server, the remembered
    /// account and the channel's login screen (delivered by OnUpdate).
    /// </summary>
    public void Start(ILoginSDKInterface login, IPaySDKInterface pay)
    {
        m_login = login;
        m_pay = pay;
        // Reports left from an earlier start are replaced by this one's.
        lock (m_answers)
        {
            m_answers.Clear();
        }

        ChannelSetting channel = JsonSerializer.Deserialize<ChannelSetting>(Resources.Load<TextAsset>(m_channelPath).text, SettingOptions());
        m_channelUI = channel.ChannelUI;
        m_channelName = channel.ChannelName;

        ServerListSetting serverList = JsonSerializer.Deserialize<ServerListSetting>(Resources.Load<TextAsset>(m_serverListPath).text);
        m_zones = serverList.Zones;
        m_settingLastServer = serverList.LastServer;

        SDKInterface.Instance.Init();

        int serverID = PlayerPrefs.HasKey(m_lastServerKey) ? PlayerPrefs.GetInt(m_lastServerKey) : m_settingLastServer;
        GameServer server = GetServerWithId(serverID);
        if (server == null)
        {
            Post(() => m_login.ServerConfigFailed());
        }
        else
        {
            GameZone zone = ZoneOf(server);
            m_currentServer = server.Id;
            Post(() => m_login.ServerConfigSuccess(zone, server));

            string userName;
            string password;
            if (SDKInterface.Instance.GetLastAccount(out userName, out password))
            {
                AccountInfo account = new AccountInfo() { UserName = userName, Password = password, GameServer = server.Id };
                Post(() => m_login.AutoLogin(account));
            }
        }

        ShowLoginUI();
    }

    /// <summary>
    /// None: the channel SDK's own sign-in, after the notice. Show and DALDANEX: the game's login
    /// screen.
    /// </summary>
    void ShowLoginUI()
    {
        if (m_channelUI == CHANNEL_UI.None)
        {
            Post(() => m_login.LoginNoticeUI());
            Post(() => m_login.NoUISDKLoginUI());
            SDKInterface.Instance.Login();
        }
        else
        {
            Post(() => m_login.DaldanexLoginUI());
        }
    }

    /// <summary>
    /// Called each frame in the Login state: hands the answers queued before this frame to the
    /// login callbacks, in order. Answers that those callbacks cause wait for the next frame.
    /// </summary>
    public void OnUpdate(float time)
    {
        LoginDelegate[] answers;
        lock (m_answers)
        {
            answers = m_answers.ToArray();
            m_answers.Clear();
        }
        foreach (LoginDelegate answer in answers)
        {
            answer();
        }
    }

    void Post(LoginDelegate answer)
    {
        lock (m_answers)
        {
            m_answers.Enqueue(answer);
        }
    }

    static JsonSerializerOptions SettingOptions()
    {
        JsonSerializerOptions options = new JsonSerializerOptions();
        options.Converters.Add(new JsonStringEnumConverter());
        return options;
    }
    #endregion

    #region 服务器
    public GameZone[] GetZones()
    {
        return m_zones;
    }

    /// <summary>The servers of a zone; null when the zone is not in the setting.</summary>
    public List<GameServer> GetServersByZoneID(int zoneID)
    {
        GameZone zone = Array.Find(m_zones, z => z.Id == zoneID);
        return zone != null ? zone.Servers : null;
    }

    public GameServer GetServerWithId(int serverID)
    {
        foreach (GameZone zone in m_zones)
        {
            GameServer server = zone.Servers.Find(s => s.Id == serverID);
            if (server != null)
            {
                return server;
            }
        }
        return null;
    }

    /// <summary>Picks a server of a zone, remembers it and reports it.</summary>
    public void Server(int zoneID, int serverID)
    {
        List<GameServer> servers = GetServersByZoneID(zoneID);
        GameServer server = servers != null ? servers.Find(s => s.Id == serverID) : null;
        if (server == null)
        {
            Post(() => m_login.ServerConfigFailed());
            return;
        }
        GameZone zone = ZoneOf(server);
        m_currentServer = server.Id;
        PlayerPrefs.SetInt(m_lastServerKey, server.Id);
        PlayerPrefs.Save();
        Post(() => m_login.ServerConfigSuccess(zone, server));
    }

    GameZone ZoneOf(GameServer server)
    {
        return Array.Find(m_zones, z => z.Servers.Contains(server));
    }
    #endregion

    #region 帐号
    public void Register(string userName, string password)
    {
        SDKInterface.Instance.Register(userName, password);
    }

    public void Login(string userName, string password)
    {
        SDKInterface.Instance.Login(userName, password);
    }

    public void LoginGuest()
    {
        SDKInterface.Instance.LoginGuest();
    }

    public void LoginCustom(LoginPlatform platform)
    {
        SDKInterface.Instance.LoginPlatform(PlatformName(platform));
    }

    public void LoginCustomBind(LoginPlatform platform)
    {
        SDKInterface.Instance.Bind(PlatformName(platform));
    }

    public void Logout()
    {
        SDKInterface.Instance.Logout();
    }

    /// <summary>The SDK's platform names; the game's analytics match "FaceBook" and "Wechat".</summary>
    static string PlatformName(LoginPlatform platform)
    {
        switch (platform)
        {
            case LoginPlatform.Faceebook:
                return "FaceBook";
            default:
                return "Wechat";
        }
    }

    void LoginAnswered(SDKUser user)
    {
        LoginParams param = new LoginParams()
        {
            UserName = user.UserName,
            Token = user.Token,
            U8ID = user.UserId,
            SDKUserID = user.SDKUserId,
            SDKUserName = user.SDKUserName,
            LoginPlatform = user.Platform,
        };
        m_login.LoginSuccess(param);
        if (user.Guest)
        {
            m_login.GuestLoginSuccess(param);
        }
    }

    void LogoutAnswered(string userName, string password)
    {
        AccountInfo oldAccount = new AccountInfo() { UserName = userName, Password = password, GameServer = m_currentServer };
        AccountInfo newAccount = new AccountInfo() { UserName = "", Password = "", GameServer = m_currentServer };
        m_login.LogoutSuccess(oldAccount, newAccount);
    }

    /// <summary>SDK_LAST_LOGIN_INFO: keeps the name and password for SDK_REQ_LOGIN.</summary>
    bool LastLoginInfo(IEvent evt)
    {
        m_lastUserName = evt.GetParam1().ToString();
        m_lastPassword = evt.GetParam2().ToString();
        return true;
    }

    /// <summary>SDK_REQ_LOGIN: signs in with the name and password kept last.</summary>
    bool ReqLogin(IEvent evt)
    {
        Login(m_lastUserName, m_lastPassword);
        return true;
    }
    #endregion

    #region 支付
    public void Pay(PayParams param)
    {
        SDKInterface.Instance.Pay(param.OrderID, param.ProductID, param.Price, param.U8ID);
    }

    public void SubmitGameData(GameParams data)
    {
        SDKInterface.Instance.SubmitRoleData(data.DataType, data.RoleID, data.RoleName, data.RoleLevel, data.ServerID, data.ServerName, data.MoneyNum);
    }
    #endregion
}
