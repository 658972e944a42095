/*
 * Receives login SDK callbacks and turns each one into ELoginEvent events for the login UI. It
 * keeps the account parameters, the guest parameters and the chosen zone and server. ConnetServer
 * needs both the parameters from LoginSuccess and the server from ServerConfigSuccess already
 * stored. Its connect callback sends the account login request, and the response, caught by the
 * listener the constructor registers, sets up payment, account data and push tags before switching
 * to the main home state. Bind callbacks fall back to the guest parameters when binding does not
 * go through.
 */
using System;
using csproto;

public class LoginBase : Singleton<LoginBase>, ILoginSDKInterface
{
    #region 游戏登录
    LoginParams m_guestLoginParam;
    LoginParams m_loginParam;
    GameServer m_gameServer;
    GameZone m_gameZone;

    string m_loginMsg = "";

    /// <summary>
    /// Subscribes to the bind-account and account-login responses; the finalizer detaches the same
    /// ids.
    /// </summary>
    public LoginBase()
    {
        GameSystem.EventMgr.AddListener(CSProtoExtension.GetProtocolID(typeof(CSResBindAccount)), new GameEventHandle(this.AccountBinded));
        GameSystem.EventMgr.AddListener(CSProtoExtension.GetProtocolID(typeof(CSResAccountLogin)), new GameEventHandle(this.GameEntered));
    }

    ~LoginBase()
    {
        GameSystem.EventMgr.DetachListener(CSProtoExtension.GetProtocolID(typeof(CSResBindAccount)), new GameEventHandle(this.AccountBinded));
        GameSystem.EventMgr.DetachListener(CSProtoExtension.GetProtocolID(typeof(CSResAccountLogin)), new GameEventHandle(this.GameEntered));
    }

    public void RegisterSuccess(RegisterParams param)
    {
        string name = param.UserName;
        string pwd = param.Password;

        Debugger.Log("注册成功 name={0}", name);

        // Raised in this order: success, then the new name and password as last-login info, then
        // the request to log in.
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_REGISTER_SUCCESS));
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_LAST_LOGIN_INFO, name, pwd));
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_REQ_LOGIN));
    }
    public void RegisterFailed(string msg)
    {
        Debugger.Log(msg);
    }

    public void LoginInitialized()
    {

    }

    public void LoginSuccess(LoginParams param)
    {
        //-sdk返回细节
        m_loginParam = param;

        // Stores the SDK result for ConnetServer and GameEntered, then raises the events that skip
        // the server list, show the functional buttons and welcome the SDK user name.
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_LOGIN_SUCCESS));
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SKIP_SERVERLIST));

        //-显示功能性按钮
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.LOG_ENABLEEYEAHBTN));
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.LOG_SETTING_BIND_SUCCESS));

        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_WELCOME, param.SDKUserName));
    }

    public void LoginFailed(string msg)
    {
        Debugger.Log(msg);

        // Only the Daldanex channel reopens its login UI on failure; other channels just log the
        // message.
        if (Singleton<GameLogin>.Instance.ChannelUI == CHANNEL_UI.DALDANEX)
        {
            DaldanexLoginUI();
        }
    }

    public void LogoutSuccess(AccountInfo oldAccount, AccountInfo newAccount)
    {
        // Clears the account and server, so ConnetServer refuses to connect until both are set
        // again, then hands the new account's name and password to the login UI.
        m_loginParam = null;
        m_gameZone = null;
        m_gameServer = null;

        //-切换帐号
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_LAST_LOGIN_INFO, newAccount.UserName, newAccount.Password));
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_WELCOME, newAccount.UserName));

        //-显示登录首页
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.UI_EYEAHUI));
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.UI_SDK_NOUI));
    }

    public void SwitchLoginSuccess()
    {
        GameRoot.SwitchToState(EGameStateType.Login);
    }

    public void LoginReTry(LoginDelegate action)
    {
        if (action != null)
        {
            action();
            action = null;
        }
    }

    public void AutoLogin(AccountInfo account)
    {
        //-上一次登录帐号
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_LAST_LOGIN_INFO, account.UserName, account.Password));
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_WELCOME, account.UserName));
        //-上一次登录服务器
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SKIP_STARTGAME, Singleton<GameLogin>.Instance.GetServerWithId(account.GameServer)));
    }

    public void ServerConfigSuccess(GameZone zone, GameServer server)
    {
        // Kept for ConnetServer and for the server name recorded in GameEntered.
        m_gameZone = zone;
        m_gameServer = server;

        // UIServerList 显示服务器信息 [可配置H5页面]
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SKIP_STARTGAME, server));
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_SERVER_SUCCESS));

    }
    public void ServerConfigFailed()
    {

    }

    public void OnUpdateMessage(string msg)
    {
        //相同的消息不重复打印
        if (string.Equals(m_loginMsg, msg))
        {
            return;
        }

        Debugger.LogWarning(msg);

        m_loginMsg = msg;
    }
    #endregion

    #region LoginUI
    //-SDKNoUI 启动Login (登录通知界面)
    public void LoginNoticeUI()
    {
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_DALDANEX_NOTICE));
    }

    //-SDKDaldanexUI
    public void DaldanexLoginUI()
    {
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.UI_EYEAHUI));
    }

    //-SDKNoUI
    public void NoUISDKLoginUI()
    {
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.UI_SDK_NOUI));
    }
    #endregion

    #region 游客登录，游客转正 (绑定)

    //游客登录
    public void GuestLoginSuccess(LoginParams param)
    {
        // Kept so that failed bind or unbind attempts can fall back to the guest account.
        m_guestLoginParam = param;

        //显示设置界面用户绑定账号功能
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.LOG_SETTING_BIND_USER));
    }
    //绑定
    public void BindSucceeded()
    {
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.LOG_SETTING_BIND_SUCCESS));
    }

    public void BindFailed(string msg)
    {
        // Binding did not go through, so the active parameters revert to the guest ones and the
        // bind option is offered again.
        m_loginParam = m_guestLoginParam;

        //显示设置界面用户绑定账号功能
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.LOG_SETTING_BIND_USER));
    }
    public void BindFailedBinded(string msg)
    {
        m_loginParam = m_guestLoginParam;

        //显示设置界面用户绑定账号功能
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.LOG_SETTING_BIND_USER));
    }
    public void BindFailedHaveData(string msg)
    {
        // Raises the same event as a successful bind and leaves the stored parameters untouched.
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.LOG_SETTING_BIND_SUCCESS));
    }


    //解除绑定
    public void UnBindUserFailed()
    {
        // Reverts to the guest parameters, while the UI gets the same event as a successful bind.
        m_loginParam = m_guestLoginParam;

        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.LOG_SETTING_BIND_SUCCESS));
    }

    //解除绑定成功
    public void UnBindUserSucceeded()
    {
        GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.LOG_SETTING_BIND_SUCCESS));
    }
    #endregion

    #region Game相关
    private bool GameEntered(IEvent evt)
    {
        //游戏登录流程
        NetEvent netEvt = (NetEvent)evt;

        Debugger.Log("NetEvent {0}", netEvt.GetKey());

        CSMsgResBody msgBody = (netEvt.GetParam1() as CSMsgResponse).Body;
        CSResAccountLogin res = msgBody.AccLogin;

        // Uses m_loginParam and m_gameServer, which ConnetServer checked before connecting; the
        // player id serves both as the data-manager account id and as the push alias.
        Singleton<PayBase>.Instance.PayInit(m_loginParam);
        GameSystem.InitSys.LoadAccount(res.Player);
        UnitySingleton<GameDataManager>.Instance.Account(res.Player.ID.ToString(), res.Player.Name, m_gameServer.Name, m_loginParam.LoginPlatform);
        UnitySingleton<GamePush>.Instance.SetAlias(res.Player.ID.ToString());
        UnitySingleton<GamePush>.Instance.SetTag(m_loginParam.LoginPlatform);

        GameRoot.SwitchToState(EGameStateType.MainHome);
        Singleton<GameLogin>.Instance.EnterGameFlag = true;
        return true;
    }


    bool AccountBinded(IEvent evt)
    {
        CSMsgResBody res = (evt.GetParam1() as CSMsgResponse).Body;
        Debugger.Log("bind account res {0}", res.ResBindAccount.Result);
        // A failed result raises the already-bound message through the bind-failed event.
        if (res.ResBindAccount.Result != (uint)RESULT.SUCCESS)
        {
            GameSystem.EventMgr.TriggerEvent(new GameEvent((int)ELoginEvent.SDK_BIND_FAILED, "该账号已被绑定，可直接登录或者使用其它账号进行绑定"));
        }
        return true;
    }


    public void ConnetServer()
    {
        // A missing account or server logs a warning; the empty-field checks below return without
        // logging.
        if (null == m_loginParam)
        {
            Debugger.LogWarning("无法连接到游戏服务器, 帐号信息错误, 检查登录过程.");
            return;
        }

        if (null == m_gameServer)
        {
            Debugger.LogWarning("无法连接到游戏服务器, 服务器信息错误, 检查服务器设置过程.");
            return;
        }

        //参数
        if (string.IsNullOrEmpty(m_loginParam.UserName))
            return;
        if (string.IsNullOrEmpty(m_loginParam.Token))
            return;
        if (string.IsNullOrEmpty(m_loginParam.U8ID))
            return;
        if (string.IsNullOrEmpty(m_loginParam.SDKUserID))
            return;
        if (string.IsNullOrEmpty(m_loginParam.SDKUserName))
            return;
        if (string.IsNullOrEmpty(m_gameServer.Address))
            return;
        if (string.IsNullOrEmpty(m_gameServer.Port))
            return;

        // int.Parse throws a FormatException if Port is not numeric.
        GameSystem.NetSys.ConnectServer(m_gameServer.Address, int.Parse(m_gameServer.Port), new ConnectCallBack(ConnectCallBack));
    }

    private void ConnectCallBack(int status)
    {
        Debugger.Log("ConnectCallBack {0}", status);
        //连接成功 - 登录服务器
        var reqMsg = new CSMsgReqBody();
        var reqType = reqMsg.Construct(typeof(CSReqAccountLogin));

        reqMsg.AccLogin.ProtocolVersion = Consts.CS_PROTO_VERSION;
        reqMsg.AccLogin.ClientVersion = "1.0.1";
        reqMsg.AccLogin.U8Name = m_loginParam.UserName;
        reqMsg.AccLogin.U8ID = m_loginParam.U8ID;
        reqMsg.AccLogin.AccessToken = m_loginParam.Token;
        reqMsg.AccLogin.ChannelID = 1;
        reqMsg.AccLogin.AccountType = 1;
        reqMsg.AccLogin.LoginType = 1; //等值 - 后端登录方式的后端数据
        // The connect status is passed on as the reconnection value of the login request.
        reqMsg.AccLogin.ReConnection = status;

        GameSystem.NetSys.SendMsg(reqMsg, reqType);
    }
    #endregion
}
