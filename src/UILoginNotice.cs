/*
 * Popup for the login notice, opened by eShowLoginNotice. It has no hide event of its own. Each
 * time it is shown, it sets the fixed title and reads the current text from LoginNotice, so it
 * always shows the latest notice.
 */
using UnityEngine;

public class UILoginNotice : UIBase
{
    public DaldanexPopupFrame m_noticePopFrame;
    public DaldanexText m_title;
    public DaldanexText m_content;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventValue.eShowLoginNotice, Show),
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
        // The fixed title means "login notice".
        m_title.Text = "登陆公告";
        // Read again on every show, not cached, so changes between shows appear.
        m_content.Text = Singleton<LoginNotice>.Instance.Notice;
        m_noticePopFrame.Show();
    }

	protected override void OnHided(IEvent evt)
    {
    }

    void UIEvents()
    {
    }
}
