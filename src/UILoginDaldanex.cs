/*
 * Panel for choosing a login method. Register and Account fire eShowRegister and eShowAccount,
 * which open UIRegister and UIAccount. Guest calls GameLogin.LoginGuest. Facebook and WeChat call
 * GameLogin.LoginCustom, the login counterpart of the binding used in UILoginBind. The panel is
 * shown and hidden by eShowLoginDaldanex and eHideLoginDaldanex and starts hidden. When the
 * channel's UI mode is not Show, the panel hides itself again right after a show event.
 */
using UnityEngine;

public class UILoginDaldanex : UIBase
{
    public DaldanexButton m_registerBtn;
    public DaldanexButton m_accountBtn;
    public DaldanexButton m_guestBtn;

    public DaldanexButton m_facebookBtn;
    public DaldanexButton m_wechatBtn;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventValue.eShowLoginDaldanex, Show),
            new SysEventData(EventValue.eHideLoginDaldanex, Hide),
        };
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        UIEvents();

        // Listeners are wired before hiding, so the buttons work the first time the panel is
        // shown.
        Hide();
    }

    protected override void OnDestroyed()
    {
    }

	protected override void OnShowed(IEvent evt)
    {
        m_facebookBtn.gameObject.SetActive(!(
            (Singleton<GameLogin>.Instance.ChannelName == CHANNEL_NAME.CHANNEL_NAME_ANDROID_OPPO)));
        this.m_wechatBtn.gameObject.SetActive(true);

        // UIBase.Show has already activated m_uiObj, so this reverses it. For example, with
        // ChannelUI None, a show event leaves the panel hidden.
        if (Singleton<GameLogin>.Instance.ChannelUI != CHANNEL_UI.Show)
        {
            m_uiObj.SetActive(false);
        }
    }

	protected override void OnHided(IEvent evt)
    {
    }

    void UIEvents()
    {
        this.m_registerBtn.m_button.onClick.AddListener(OnClicked_Register);
        this.m_accountBtn.m_button.onClick.AddListener(OnClicked_Account);
        this.m_guestBtn.m_button.onClick.AddListener(OnClicked_Guest);
        this.m_facebookBtn.m_button.onClick.AddListener(OnClicked_FaceBook);
        this.m_wechatBtn.m_button.onClick.AddListener(OnClicked_WeChat);
    }

    void OnClicked_Register()
    {
        // Opens UIRegister through its eShowRegister mapping.
        GameSystem.EventMgr.TriggerEvent(new GameEvent(EventValue.eShowRegister));
    }

    void OnClicked_Account()
    {
        // Opens UIAccount through its eShowAccount mapping.
        GameSystem.EventMgr.TriggerEvent(new GameEvent(EventValue.eShowAccount));
    }
    
    void OnClicked_Guest()
    {
        Singleton<GameLogin>.Instance.LoginGuest();
    }

    void OnClicked_FaceBook()
    {
        Singleton<GameLogin>.Instance.LoginCustom(LoginPlatform.Faceebook);
    }

    void OnClicked_WeChat()
    {
        Singleton<GameLogin>.Instance.LoginCustom(LoginPlatform.Wechat);
    }
}
