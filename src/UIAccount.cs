/*
 * Account and password login popup. It opens on eShowAccount, closes on eHideAccount, and is
 * filled in by eUpdateAccountInfo. Pressing login reads both input fields and, only when neither
 * is empty, calls GameLogin.Login. The panel starts hidden once its button is wired.
 */
using UnityEngine;

public class UIAccount : UIBase
{
    public DaldanexPopupFrame m_accountPopFrame;
    public DaldanexInput m_accountInput;
    public DaldanexInput m_passwordInput;
    public DaldanexButton m_loginBtn;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventValue.eShowAccount, Show),
            new SysEventData(EventValue.eHideAccount, Hide),
            new SysEventData(EventValue.eUpdateAccountInfo, UpdateAccountInfo),
        };
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        UIEvents();

        // Hidden after the listener is added, so the panel is ready but invisible until
        // eShowAccount arrives.
        Hide();
    }

    protected override void OnDestroyed()
    {
    }

	/// <summary>
	/// The popup frame is shown only after UIBase has already activated m_uiObj.
	/// </summary>
	protected override void OnShowed(IEvent evt)
    {
        m_accountPopFrame.Show();
    }

	protected override void OnHided(IEvent evt)
    {

    }

    void UIEvents()
    {
        this.m_loginBtn.m_button.onClick.AddListener(OnClicked_Login);
    }

    void OnClicked_Login()
    {
        string account = m_accountInput.m_input.text;
        string password = m_passwordInput.m_input.text;

        // An empty account or password is only logged, and no login request is sent.
        if (string.IsNullOrEmpty(account))
        {
            Debugger.Log("[UIAccount] 帐号为空! ");
            return;
        }
        if (string.IsNullOrEmpty(password))
        {
            Debugger.Log("[UIAccount] 密码为空! ");
            return;
        }

        Singleton<GameLogin>.Instance.Login(account, password);
    }

    /// <summary>
    /// Parameter 1 goes into the account field and parameter 2 into the password field; ToString is
    /// called on each, so both must be non-null.
    /// </summary>
    bool UpdateAccountInfo(IEvent evt)
    {
        this.m_accountInput.m_input.text = evt.GetParam1().ToString();
        this.m_passwordInput.m_input.text = evt.GetParam2().ToString();
        return true;
    }
}
