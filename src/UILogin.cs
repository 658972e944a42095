/*
 * Main login screen with account, server, enter-game and notice buttons. Logout and enter-game go
 * to the GameLogin and LoginBase singletons. The server and notice buttons fire eShowServerList
 * and eShowLoginNotice for the matching panels. Incoming eServerChange and eAccountChange events
 * update the text on the server and account buttons. Unlike the popups, it does not hide itself on
 * start.
 */
using UnityEngine;

public class UILogin : UIBase
{
    public DaldanexButton m_logoutAccountBtn;
    public DaldanexButton m_serverSelectBtn;
    public DaldanexButton m_enterGameBtn;
    public DaldanexButton m_noticeBtn;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventValue.eServerChange, ServerChanged),
            new SysEventData(EventValue.eAccountChange, AccountChanged),
        };
    }

    protected override void OnAwaked()
    {
    }

    /// <summary>
    /// Only wires the buttons; without a Hide here, the panel keeps its starting visibility.
    /// </summary>
    protected override void OnStarted()
    {
        UIEvents();
    }

    protected override void OnDestroyed()
    {
    }

	protected override void OnShowed(IEvent evt)
    {
    }

	protected override void OnHided(IEvent evt)
    {
    }

    void UIEvents()
    {
        this.m_logoutAccountBtn.m_button.onClick.AddListener(OnClicked_Logout);
        this.m_serverSelectBtn.m_button.onClick.AddListener(OnClicked_ServerSelect);
        this.m_enterGameBtn.m_button.onClick.AddListener(OnClicked_EnterGame);
        this.m_noticeBtn.m_button.onClick.AddListener(OnClicked_Notice);
    }

    void OnClicked_Logout()
    {
        Singleton<GameLogin>.Instance.Logout();
    }

    void OnClicked_ServerSelect()
    {
        // Handled by UIServerList, which maps eShowServerList to Show.
        GameSystem.EventMgr.TriggerEvent(new GameEvent(EventValue.eShowServerList));
    }

    void OnClicked_EnterGame()
    {
        // The method name is spelled as declared on LoginBase.
        Singleton<LoginBase>.Instance.ConnetServer();
    }

    void OnClicked_Notice()
    {
        // Opens UILoginNotice through its eShowLoginNotice mapping.
        GameSystem.EventMgr.TriggerEvent(new GameEvent(EventValue.eShowLoginNotice));
    }

    bool ServerChanged(IEvent evt)
    {
        // Assumes parameter 1 is a GameServer; its Name becomes the server button's label.
        var param = (GameServer)evt.GetParam1();
        var serverBtn = this.m_serverSelectBtn.GetComponent<DaldanexButton>();
        serverBtn.m_buttonText.Text = param.Name;
        return true;
    }

    bool AccountChanged(IEvent evt)
    {
        string param = evt.GetParam1().ToString();
        // An empty account name shows the prompt "请登录" (please log in) instead of a blank label.
        if (string.IsNullOrEmpty(param))
        {
            param = "请登录";
        }
        var accountBtn = this.m_logoutAccountBtn.GetComponent<DaldanexButton>();
        accountBtn.m_buttonText.Text = param;
        return true;
    }
}
