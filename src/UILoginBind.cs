/*
 * Popup for binding an account to Facebook or WeChat. It opens on eShowLoginBind, closes on
 * eHideLoginBind, and shows a tip on eShowLoginBindTips. Showing it hides the Facebook button on
 * the Android OPPO channel and always shows WeChat. Each button calls GameLogin.LoginCustomBind
 * with its platform. Hiding the panel also hides the tip.
 */
using UnityEngine;

public class UILoginBind : UIBase
{
    public DaldanexPopupFrame m_loginBindPopFrame;
    public DaldanexButton m_facebookBtn;
    public DaldanexButton m_wechatBtn;
    public DaldanexTitleTips m_tips;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventValue.eShowLoginBind, Show),
            new SysEventData(EventValue.eHideLoginBind, Hide),
            new SysEventData(EventValue.eShowLoginBindTips, TipsShowed),
        };
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        UIEvents();

        Hide();
    }

    protected override void OnDestroyed()
    {
    }

	protected override void OnShowed(IEvent evt)
    {
        m_loginBindPopFrame.Show();

        // Facebook binding is hidden only on the Android OPPO channel; on every other channel it
        // is shown.
        m_facebookBtn.gameObject.SetActive(!(
            (Singleton<GameLogin>.Instance.ChannelName == CHANNEL_NAME.CHANNEL_NAME_ANDROID_OPPO)));
        this.m_wechatBtn.gameObject.SetActive(true);
    }

	protected override void OnHided(IEvent evt)
    {
        m_tips.Hide();
    }

    void UIEvents()
    {
        this.m_facebookBtn.m_button.onClick.AddListener(OnClicked_FaceBookBind);
        this.m_wechatBtn.m_button.onClick.AddListener(OnClicked_WeChatBind);
    }

    void OnClicked_FaceBookBind()
    {
        // The enum member name is spelled as declared on LoginPlatform.
        Singleton<GameLogin>.Instance.LoginCustomBind(LoginPlatform.Faceebook);
    }

    void OnClicked_WeChatBind()
    {
        Singleton<GameLogin>.Instance.LoginCustomBind(LoginPlatform.Wechat);
    }

    /// <summary>
    /// Sets and shows only the tip text; it does not open the popup itself.
    /// </summary>
    bool TipsShowed(IEvent evt)
    {
        string params1 = evt.GetParam1().ToString();

        m_tips.Tips = params1;
        m_tips.Show();
        return true;
    }
}
