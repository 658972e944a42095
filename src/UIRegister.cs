/*
 * Registration popup, opened by eShowRegister and closed by eHideRegister, and hidden at start.
 * The register button reads the account and password fields and calls GameLogin.Register only when
 * both are non-empty; otherwise it just logs.
 */
using UnityEngine;

public class UIRegister : UIBase
{
    public DaldanexPopupFrame m_registerPopFrame;
    public DaldanexInput m_accountInput;
    public DaldanexInput m_passwordInput;
    public DaldanexButton m_registerBtn;

	protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventValue.eShowRegister, Show),
            new SysEventData(EventValue.eHideRegister, Hide),
        };
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        UIEvents();

        // The button is wired before hiding, so the popup is ready the first time it opens.
        Hide();
    }

    protected override void OnDestroyed()
    {
    }

	protected override void OnShowed(IEvent evt)
    {
        m_registerPopFrame.Show();
    }

	protected override void OnHided(IEvent evt)
    {
    }

    void UIEvents()
    {
        this.m_registerBtn.m_button.onClick.AddListener(OnClicked_Register);
    }

    void OnClicked_Register()
    {
        string account = m_accountInput.m_input.text;
        string password = m_passwordInput.m_input.text;

        // An empty account or password is only logged, and nothing is sent.
        if (string.IsNullOrEmpty(account))
        {
            Debugger.Log("[UIRegister] 帐号为空! ");
            return;
        }
        if (string.IsNullOrEmpty(password))
        {
            Debugger.Log("[UIRegister] 密码为空! ");
            return;
        }

        Singleton<GameLogin>.Instance.Register(account, password);
    }
}
