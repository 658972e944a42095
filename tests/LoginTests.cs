/*
 * Drives the Login state's screens through clicks and typed input, then checks what the game
 * shows, logs and remembers. LoginScreens registers one builder per Login scene with the fixture.
 * OnScene replaces any builder for the same scene, so the newest LoginScreens receives every
 * screen built after it is created. LoginScreens also records every log message for Logged. Its
 * Dispose disconnects the main connection, stops a started GameServerHost and returns the game to
 * MainHome. xUnit creates a new LoginTests, and with it a new LoginScreens, for each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The Login state's screens, each built in its own scene's sceneLoaded as the scene would hold
/// it, with the log and the game server stand-in for the tests that need them.
/// </summary>
public class LoginScreens : IDisposable
{
    /// <summary>
    /// Each field is replaced when its scene loads and points at the last screen built, so tests
    /// read it again after each Enter.
    /// </summary>
    public UILogin Login;
    public UIAccount Account;
    public UILoginNotice Notice;
    public UIRegister Register;
    public UIServerList ServerList;
    public UILoginDaldanex Choices;
    public UILoginBind Bind;
    /// <summary>
    /// Only the message text of each log is kept, whatever its type. Logged needs the exact full
    /// message.
    /// </summary>
    public readonly List<string> Logs = new List<string>();

    readonly GameFixture m_game;
    GameServerHost m_server;

    public LoginScreens(GameFixture game)
    {
        m_game = game;
        // The handler is subscribed per instance and removed in Dispose, so a finished test's
        // LoginScreens stops collecting.
        Application.logMessageReceived += OnLog;
        game.OnScene("Login", () =>
        {
            Login = Ui.Screen<UILogin>("UILogin", true);
            Transform p = Ui.Panel(Login);
            Login.m_logoutAccountBtn = Ui.Button(p, "Account");
            Login.m_serverSelectBtn = Ui.Button(p, "Server");
            Login.m_enterGameBtn = Ui.Button(p, "Enter");
            Login.m_noticeBtn = Ui.Button(p, "Notice");
            Ui.Activate(Login);
        });
        game.OnScene("LoginAccount", () =>
        {
            Account = Ui.Screen<UIAccount>("UIAccount");
            Transform p = Ui.Panel(Account);
            Account.m_accountPopFrame = Ui.PopupFrame(p);
            Account.m_accountInput = Ui.Input(p, "Account");
            Account.m_passwordInput = Ui.Input(p, "Password");
            Account.m_loginBtn = Ui.Button(p, "Login");
            Ui.Activate(Account);
        });
        game.OnScene("LoginNotice", () =>
        {
            Notice = Ui.Screen<UILoginNotice>("UILoginNotice");
            Transform p = Ui.Panel(Notice);
            Notice.m_noticePopFrame = Ui.PopupFrame(p);
            Notice.m_title = Ui.Text(p, "Title");
            Notice.m_content = Ui.Text(p, "Content");
            Ui.Activate(Notice);
        });
        game.OnScene("LoginRegister", () =>
        {
            Register = Ui.Screen<UIRegister>("UIRegister");
            Transform p = Ui.Panel(Register);
            Register.m_registerPopFrame = Ui.PopupFrame(p);
            Register.m_accountInput = Ui.Input(p, "Account");
            Register.m_passwordInput = Ui.Input(p, "Password");
            Register.m_registerBtn = Ui.Button(p, "Register");
            Ui.Activate(Register);
        });
        game.OnScene("ServerSelect", () =>
        {
            ServerList = Ui.Screen<UIServerList>("UIServerList", true);
            Transform p = Ui.Panel(ServerList);
            ServerList.m_popup = Ui.PopupFrame(p);
            UIServerListTab tab = Ui.TabItem<UIServerListTab>(ServerList.transform);
            tab.m_zoneName = Ui.Text(tab.transform);
            ServerList.m_zoneTab = Ui.Tab(p, tab);
            UIServerListItem item = Ui.Template<UIServerListItem>(ServerList.transform);
            item.m_button = Ui.Button(item.transform);
            item.m_descText = Ui.Text(item.transform, "Desc");
            item.m_valueText = Ui.Text(item.transform, "Value");
            ServerList.m_serverListContent = Ui.Node("Content", p).AddComponent<UIServerListContent>();
            ServerList.m_serverListContent.m_serverItems = Ui.ScrollGrid(ServerList.m_serverListContent.transform, item);
            Ui.Activate(ServerList);
        });
        game.OnScene("LoginDaldanex", () =>
        {
            Choices = Ui.Screen<UILoginDaldanex>("UILoginDaldanex");
            Transform p = Ui.Panel(Choices);
            Choices.m_registerBtn = Ui.Button(p, "Register");
            Choices.m_accountBtn = Ui.Button(p, "Account");
            Choices.m_guestBtn = Ui.Button(p, "Guest");
            Choices.m_facebookBtn = Ui.Button(p, "FaceBook");
            Choices.m_wechatBtn = Ui.Button(p, "Wechat");
            Ui.Activate(Choices);
        });
        game.OnScene("LoginSDKNoUI", () =>
        {
            UILoginSDKNoUI sdk = Ui.Screen<UILoginSDKNoUI>("UILoginSDKNoUI");
            sdk.m_mask = Ui.Mask(Ui.Panel(sdk));
            Ui.Activate(sdk);
        });
        game.OnScene("LoginBind", () =>
        {
            Bind = Ui.Screen<UILoginBind>("UILoginBind");
            Transform p = Ui.Panel(Bind);
            Bind.m_loginBindPopFrame = Ui.PopupFrame(p);
            Bind.m_facebookBtn = Ui.Button(p, "FaceBook");
            Bind.m_wechatBtn = Ui.Button(p, "Wechat");
            Bind.m_tips = Ui.TitleTips(p);
            Ui.Activate(Bind);
        });
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        lock (Logs)
            Logs.Add(condition);
    }

    /// <summary>
    /// List.Contains compares whole strings, so a message logged with extra text around it does not
    /// match.
    /// </summary>
    public bool Logged(string text)
    {
        lock (Logs)
            return Logs.Contains(text);
    }

    public static void Click(DaldanexButton button)
    {
        button.m_button.onClick.Invoke();
    }

    public static bool Shown(UIBase screen)
    {
        return screen.m_uiObj.activeSelf;
    }

    /// <summary>
    /// This is the account button's label, which shows either the signed-in account name or the
    /// text asking the player to log in.
    /// </summary>
    public string AccountText
    {
        get { return Login.m_logoutAccountBtn.m_buttonText.Text; }
    }

    /// <summary>Enters the Login state afresh and lets its first reports arrive.</summary>
    public void Enter()
    {
        // Going to MainHome first makes the switch to Login a change of state, so its scenes load
        // again and every screen is rebuilt.
        m_game.SwitchTo(EGameStateType.MainHome);
        m_game.SwitchTo(EGameStateType.Login);
        m_game.Frames(2);
    }

    /// <summary>Registers a new account on the register popup; the game then signs it in.</summary>
    public string RegisterNew(string password)
    {
        // The name has 11 characters, "u" plus ten hex digits of a new Guid, so each call
        // registers a name that is not yet taken.
        string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
        // The register popup is opened from the choices screen before its two inputs are filled.
        Click(Choices.m_registerBtn);
        Register.m_accountInput.m_input.text = name;
        Register.m_passwordInput.m_input.text = password;
        Click(Register.m_registerBtn);
        // The test waits three frames for the register reply and the sign-in to be handled. The
        // duplicate-name check in the tests waits the same three frames.
        m_game.Frames(3);
        return name;
    }

    public void SignIn(string name, string password)
    {
        // The account popup is opened from the choices screen, so that screen has to be showing.
        Click(Choices.m_accountBtn);
        Account.m_accountInput.m_input.text = name;
        Account.m_passwordInput.m_input.text = password;
        Click(Account.m_loginBtn);
        m_game.Frames(2);
    }

    /// <summary>
    /// A new account signed in, then the enter button against the server stand-in (on a free port,
    /// which the servers of the setting are pointed at, so parallel runs do not collide).
    /// </summary>
    public string EnterGame()
    {
        // Port 0 lets the system pick a free port, which m_server.Port then reports.
        m_server = new GameServerHost();
        m_server.Start(0);
        Enter();
        // Every server of every zone gets the host's port as text. This runs after Enter and
        // before the enter click, so the connection goes to the local host.
        foreach (GameZone zone in Singleton<GameLogin>.Instance.GetZones())
            zone.Servers.ForEach(s => s.Port = m_server.Port.ToString());
        string name = RegisterNew("pw");
        Click(Login.m_enterGameBtn);
        // The game has been entered once MainHomeSys is enabled. FramesUntil fails after its
        // default of 600 frames.
        m_game.FramesUntil(() => GameSystem.MainHomeSys.SysEnabled);
        return name;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        // The main connection is dropped even for tests that never entered the game, and before
        // the server stops.
        GameSystem.NetSys.DisConnect(ENetConnectType.MainConnection);
        if (m_server != null)
            m_server.Stop();
        // The game goes back to MainHome so the next test starts outside the Login state.
        m_game.SwitchTo(EGameStateType.MainHome);
    }
}

[Collection("Game")]
public class LoginTests : IDisposable
{
    readonly GameFixture m_game;
    readonly LoginScreens m_ui;

    public LoginTests(GameFixture game)
    {
        m_game = game;
        // Each test gets a new LoginScreens, which takes over the Login scene builders from the
        // previous test's instance.
        m_ui = new LoginScreens(game);
    }

    public void Dispose()
    {
        m_ui.Dispose();
    }

    static void Click(DaldanexButton button)
    {
        LoginScreens.Click(button);
    }

    [Fact]
    public void RegisterSignsTheNewAccountInAndTheLoginScreenGreetsIt()
    {
        m_ui.Enter();
        Assert.True(LoginScreens.Shown(m_ui.Choices));
        // The register button alone shows the popup, and RegisterNew clicks it again before
        // typing.
        Click(m_ui.Choices.m_registerBtn);
        Assert.True(LoginScreens.Shown(m_ui.Register));

        string name = m_ui.RegisterNew("secret");

        // A successful register hides the popup and puts the name on the login screen. It also
        // fills the account popup's inputs with the new name and password.
        Assert.False(LoginScreens.Shown(m_ui.Register));
        Assert.Equal(name, m_ui.AccountText);
        Assert.Equal(name, m_ui.Account.m_accountInput.m_input.text);
        Assert.Equal("secret", m_ui.Account.m_passwordInput.m_input.text);

        // The same name again is refused: the popup stays and the greeting stays.
        Click(m_ui.Choices.m_registerBtn);
        m_ui.Register.m_passwordInput.m_input.text = "other";
        m_ui.Register.m_accountInput.m_input.text = name;
        Click(m_ui.Register.m_registerBtn);
        m_game.Frames(3);
        // The refusal is checked through its exact logged text, which includes the account name.
        Assert.True(m_ui.Logged("帐号已存在: " + name));
        Assert.True(LoginScreens.Shown(m_ui.Register));
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void AccountLoginChecksThePasswordAndSendsNothingForAnEmptyField()
    {
        m_ui.Enter();
        string name = m_ui.RegisterNew("right");
        // Logging out sets the label back to the text asking the player to log in.
        Click(m_ui.Login.m_logoutAccountBtn);
        m_game.Frames(2);
        Assert.Equal("请登录", m_ui.AccountText);

        // UIAccount stops an empty password itself: its own log appears, the wrong-password log
        // does not, and the popup stays open.
        m_ui.SignIn(name, "");
        Assert.True(m_ui.Logged("[UIAccount] 密码为空! "));
        Assert.False(m_ui.Logged("密码错误"));
        Assert.True(LoginScreens.Shown(m_ui.Account));

        // A wrong password is logged, leaves the account signed out and keeps the popup open.
        m_ui.SignIn(name, "wrong");
        Assert.True(m_ui.Logged("密码错误"));
        Assert.Equal("请登录", m_ui.AccountText);
        Assert.True(LoginScreens.Shown(m_ui.Account));

        m_ui.SignIn(name, "right");
        Assert.False(LoginScreens.Shown(m_ui.Account));
        Assert.Equal(name, m_ui.AccountText);

        // Remembered: the next visit to the Login state fills the account in again.
        m_ui.Enter();
        Assert.Equal(name, m_ui.AccountText);
        // Both the account name and the password are filled in again on the next visit.
        Assert.Equal("right", m_ui.Account.m_passwordInput.m_input.text);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void GuestLoginOffersBindingAndWechatThenSignsInTheSameAccount()
    {
        m_ui.Enter();
        Click(m_ui.Choices.m_guestBtn);
        m_game.Frames(2);
        // The label shows the generated guest account, which is later compared with the Wechat
        // sign-in.
        string guest = m_ui.AccountText;
        Assert.StartsWith("Guest_", guest);
        // A guest sign-in offers the bind popup, with its Facebook button visible.
        Assert.True(LoginScreens.Shown(m_ui.Bind));
        Assert.True(m_ui.Bind.m_facebookBtn.gameObject.activeSelf);

        // Picking Wechat on the bind popup closes it. Signing in with Wechat afterwards gives back
        // the same guest account.
        Click(m_ui.Bind.m_wechatBtn);
        m_game.Frames(2);
        Assert.False(LoginScreens.Shown(m_ui.Bind));

        Click(m_ui.Choices.m_wechatBtn);
        m_game.Frames(2);
        Assert.Equal(guest, m_ui.AccountText);

        // The server's bind reply: a success shows no tip, a failure the already-bound one.
        BindReply(0);
        Assert.False(m_ui.Bind.m_tips.gameObject.activeSelf);
        BindReply(1);
        Assert.True(m_ui.Bind.m_tips.gameObject.activeSelf);
        Assert.StartsWith("该账号已被绑定", m_ui.Bind.m_tips.Tips);
        m_game.AssertNoExceptions();
    }

    /// <summary>
    /// Builds a CSResBindAccount reply with the given result and raises it as a NetEvent under that
    /// message's protocol ID. The bind popup handles it without a network round trip.
    /// </summary>
    static void BindReply(uint result)
    {
        csproto.CSMsgResBody body = new csproto.CSMsgResBody() { ResBindAccount = new csproto.CSResBindAccount() { Result = result } };
        int id = csproto.CSProtoExtension.GetProtocolID(typeof(csproto.CSResBindAccount));
        GameSystem.EventMgr.TriggerEvent(new NetEvent(id, new CSMsgResponse() { Body = body }));
    }

    [Fact]
    public void ThirdPartyLoginSignsInItsOwnAccountWhichAGuestCannotTakeOver()
    {
        m_ui.Enter();
        Click(m_ui.Choices.m_facebookBtn);
        m_game.Frames(2);
        string facebook = m_ui.AccountText;
        Assert.StartsWith("FaceBook_", facebook);
        // A third-party sign-in does not offer the bind popup.
        Assert.False(LoginScreens.Shown(m_ui.Bind));

        // A guest binding that Facebook user is refused and the bind popup is offered again.
        Click(m_ui.Choices.m_guestBtn);
        m_game.Frames(2);
        Click(m_ui.Bind.m_facebookBtn);
        m_game.Frames(2);
        Assert.True(LoginScreens.Shown(m_ui.Bind));
        // After the refused bind, a Facebook sign-in still returns the Facebook account.
        Click(m_ui.Choices.m_facebookBtn);
        m_game.Frames(2);
        Assert.Equal(facebook, m_ui.AccountText);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void LogoutShowsTheChoicesAgainAndTheGameCannotBeEntered()
    {
        m_ui.Enter();
        m_ui.RegisterNew("pw");
        Click(m_ui.Login.m_logoutAccountBtn);
        m_game.Frames(2);

        Assert.Equal("请登录", m_ui.AccountText);
        Assert.True(LoginScreens.Shown(m_ui.Choices));
        // Logging out also empties the account input.
        Assert.Equal("", m_ui.Account.m_accountInput.m_input.text);

        // Entering without an account never reaches a server: the game logs the error and the
        // Login system stays enabled.
        Click(m_ui.Login.m_enterGameBtn);
        m_game.Frames(4);
        Assert.True(m_ui.Logged("无法连接到游戏服务器, 帐号信息错误, 检查登录过程."));
        Assert.True(GameSystem.LoginSys.SysEnabled);

        // Nothing is remembered for the next visit.
        m_ui.Enter();
        Assert.Equal("", m_ui.Account.m_accountInput.m_input.text);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void NoticeShowsTheSettingsText()
    {
        m_ui.Enter();
        Assert.False(LoginScreens.Shown(m_ui.Notice));
        Click(m_ui.Login.m_noticeBtn);

        Assert.True(LoginScreens.Shown(m_ui.Notice));
        // The notice body must equal the full text of Config/Notice.txt under Resources.RootPath.
        Assert.Equal(File.ReadAllText(Path.Combine(Resources.RootPath, "Config", "Notice.txt")), m_ui.Notice.m_content.Text);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void ServerListShowsZonesAndTheirServersAndRemembersThePick()
    {
        m_ui.Enter();
        Assert.False(LoginScreens.Shown(m_ui.ServerList));
        Click(m_ui.Login.m_serverSelectBtn);
        m_game.Frames(1);
        // Opening the list shows two zone tabs, with the first zone's two servers listed.
        UIServerListTab[] tabs = Ui.Items<UIServerListTab>(m_ui.ServerList.m_zoneTab.m_grid);
        Assert.Equal(new[] { "一区", "二区" }, Array.ConvertAll(tabs, t => t.m_zoneName.Text));
        DaldanexGrid grid = m_ui.ServerList.m_serverListContent.m_serverItems.m_grid;
        Assert.Equal(new[] { "1服", "2服" }, Array.ConvertAll(Ui.Items<UIServerListItem>(grid), s => s.m_valueText.Text));

        // Clicking the second tab lists that zone's only server. Picking it closes the popup and
        // puts the server's name on the server button.
        tabs[1].m_button.onClick.Invoke();
        m_game.Frames(1);
        UIServerListItem[] servers = Ui.Items<UIServerListItem>(grid);
        Assert.Equal("127.0.0.1", Assert.Single(servers).m_descText.Text);
        servers[0].m_button.m_button.onClick.Invoke();
        m_game.Frames(1);
        Assert.False(LoginScreens.Shown(m_ui.ServerList));
        Assert.Equal("3服", m_ui.Login.m_serverSelectBtn.m_buttonText.Text);

        // The pick is still shown when Login is entered again.
        m_ui.Enter();
        Assert.Equal("3服", m_ui.Login.m_serverSelectBtn.m_buttonText.Text);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void EnterGameSignsInToTheGameServerAndGoesToMainHome()
    {
        // EnterGame registers a new account and waits for MainHome. Afterwards the game player
        // carries that name, the login flag is set and the Login system is off.
        string name = m_ui.EnterGame();

        Assert.Equal(name, Singleton<GamePlayer>.Instance.PlayerInfo.Name);
        Assert.True(Singleton<GameLogin>.Instance.EnterGameFlag);
        Assert.False(GameSystem.LoginSys.SysEnabled);
        m_game.AssertNoExceptions();
    }
}
