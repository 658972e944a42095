/*
 * Title bar shared by system screens: on start it binds the return button, which switches back to
 * MainHome, and shows itself, since it maps no events. Each show fills the title from the
 * DICT_GAME_SYSTEM_INFO row keyed by m_type and rebuilds the resource entries, each only while its
 * object is active.
 */
using UnityEngine;

public class UISystemTitlebar : UIBase
{
    /// <summary>
    /// title标题
    /// </summary>
    public DaldanexText m_titleLabel;
    /// <summary>
    /// 返回主界面按钮
    /// </summary>
    public DaldanexButton m_returnBtn;
    /// <summary>
    /// 资源布局
    /// </summary>
    public DaldanexGrid m_resourceParent;
    /// <summary>
    /// 资源item预设
    /// </summary>
    public UIResourceItem m_resourcePrefab;

    /// <summary>
    /// 界面标示
    /// </summary>
    public EGameStateType m_type;
    #region  UI MVC
    #region
    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[0] { };
    }
    protected override void OnAwaked()
    {
    }
    protected override void OnStarted()
    {
        UIEvents();
        Show();
    }

    protected override void OnDestroyed()
    {
    }
    protected override void OnShowed(IEvent evt)
    {
        if (m_titleLabel.gameObject.activeSelf)
        {
            // The title is refreshed only while its label is active; an inactive label keeps its
            // old text.
            GAME_SYSTEM_INFO_DATA system = GetSystemData();
            if (system == null)
            {
                m_titleLabel.Text = "";
            }
            else
            {
                m_titleLabel.Text = system.NAME;
            }
        }
        if (m_resourceParent.gameObject.activeSelf)
        {
            ShowResources();
        }
    }
    protected override void OnHided(IEvent evt)
    {
    }

    #endregion
    private GAME_SYSTEM_INFO_DATA GetSystemData()
    {
        GAME_SYSTEM_INFO_DATA system;
        // The enum value cast to int is the table key; a missing row is logged and leads to an
        // empty title.
        if (!DICT_GAME_SYSTEM_INFO.Para.TryGetValue((int)m_type, out system))
        {
            Debugger.LogError("[UITitlebar] 请检查DICT_GAME_SYSTEM_INFO表，系统id={0}不存在", (int)m_type);
            return null;
        }
        return system;
    }
    /// <summary>
    /// 资源列表刷新
    /// </summary>
    void ShowResources()
    {
        // 刷新每个资源item
        m_resourceParent.CleanChildren();
        UIResourceItem item;
        // 遍历每个资源信息
        foreach (var resource in DICT_ITEMS.Para.Values)
        {
            // 当资源类型为 加速枪 时
            if (resource.TYPE == 9)
            {
                // 创建UI
                item = m_resourceParent.AddChild<UIResourceItem>(m_resourcePrefab.gameObject);
                // SetResource fills the icon and count from the item id and shows the entry, so
                // nothing more is set up here.
                item.SetResource(resource.ID);
            }
        }
        // Only entries whose TYPE is 9 are added; with none, the parent is still activated and
        // stays empty.
        m_resourceParent.gameObject.SetActive(true);
    }
    #endregion
    #region UIEvent绑定
    private void UIEvents()
    {
        m_returnBtn.m_button.onClick.AddListener(OnClicked_Return);
    }
    #endregion

    #region UIEvent回调
    private void OnClicked_Return()
    {
        GameRoot.SwitchToState(EGameStateType.MainHome);
    }
    #endregion

}
