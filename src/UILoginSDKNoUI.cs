/*
 * Mask panel for SDK login, shown and hidden by eShowLoginSDK and eHideLoginSDK and hidden at
 * start. It stays visible only when the channel's UI mode is None; otherwise it deactivates itself
 * right after being shown. This is the reverse of UILoginDaldanex, which stays only when the mode
 * is Show.
 */
using UnityEngine;

public class UILoginSDKNoUI : UIBase
{
    public DaldanexMask m_mask;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventValue.eShowLoginSDK, Show),
            new SysEventData(EventValue.eHideLoginSDK, Hide),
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
        // Runs after UIBase.Show has activated m_uiObj; for any mode other than None, the panel is
        // turned off again at once.
        if (Singleton<GameLogin>.Instance.ChannelUI != CHANNEL_UI.None)
        {
            m_uiObj.SetActive(false);
        }
    }

	protected override void OnHided(IEvent evt)
    {
    }

    void UIEvents()
    {
       
    }

    void OnClicked_LoginRepeat()
    {
        SDKInterface.Instance.Login();
    }
}
