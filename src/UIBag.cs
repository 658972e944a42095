using UnityEngine;

/// <summary>
/// 背包.
/// </summary>
public class UIBag : UIBase
{
    public UISystemTitlebar m_titlebar;
    public DaldanexTab m_bagTab;
    public UIBagContent m_bagContent;

    protected override SysEventData[] GetUIEventMap()
    {
        // ShowBag and HideBag map straight to the UIBase Show and Hide.
        SysEventData[] result = 
        {
            new SysEventData(EGameEvent.ShowBag, Show),
            new SysEventData(EGameEvent.HideBag, Hide),
        };
        return result;
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        UIEvents();        
    }

    protected override void OnDestroyed()
    {
    }

    protected override void OnShowed(IEvent evt)
    {
        // Tabs follow DICT_GARBAGE_TYPE order, and tab index i shows garbage type i + 1.
        m_bagTab.SetTabs<UIBagTab>(new System.Collections.Generic.List<GARBAGE_TYPE_DATA>(DICT_GARBAGE_TYPE.Para.Values));
        // The collected garbage is grouped before the switch callback is set and the index is
        // changed, so the first tab has data.
        m_bagContent.TypeBag();
        m_bagTab.onSwitch = m_bagContent.SwitchTab;
        // Index 0 shows garbage type ID 1, because SwitchTab adds 1 to the index.
        m_bagTab.Index = 0;
    }

    protected override void OnHided(IEvent evt)
    {        
    }

    private void UIEvents()
    {
    }
}
