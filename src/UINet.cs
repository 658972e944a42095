/*
 * Shows connection status tips. Each of the three reconnect events makes the panel visible and
 * puts up a matching message. None of these handlers hide it; the panel starts hidden, and hiding
 * it also clears the tip.
 */
using UnityEngine;

public class UINet : UIBase
{
    public DaldanexTitleTips m_tips;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventValue.eReconnectNetDisconnected, NetDisconnected),
            new SysEventData(EventValue.eReconnectNetConnecting, NetConnecting),
            new SysEventData(EventValue.eReconnectNetConnected, NetConnected),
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
    }

	protected override void OnHided(IEvent evt)
	{
        // Hiding the tip here keeps a stale message from showing the next time the panel opens.
        m_tips.Hide();
    }

    void UIEvents()
    {
       
    }

    bool NetDisconnected(IEvent evt)
    {
        // Show is called with no event, so OnShowed gets null.
        Show();
        // Text is set before the tip is shown. The messages read "network disconnected",
        // "reconnecting" and "connected to server" in the three handlers.
        m_tips.Tips = "网络已断开";
        m_tips.Show();
        
        return true;
    }

    bool NetConnecting(IEvent evt)
    {
        Show();
        m_tips.Tips = "正在重新连接";
        m_tips.Show();
        return true;
    }

    bool NetConnected(IEvent evt)
    {
        Show();
        m_tips.Tips = "连接服务器成功";
        m_tips.Show();
        return true;
    }
}
