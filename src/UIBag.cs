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
        SysEventData[] result = 
        {
            new SysEventData((int)EGameEvent.ShowBag, Show),
            new SysEventData((int)EGameEvent.HideBag, Hide),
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

    protected override void OnHided(IEvent evt)
    {        
    }

    private void UIEvents()
    {
    }
}
