/*
 * Shop screen UI, shown by the Shop_Show event that ShopSys raises. Each show rebuilds one tab per
 * shop type from the table, regroups the shop rows in UIShopContent and selects the first tab.
 */
using DaldanexDataLoader;
using System.Collections.Generic;

public class UIShop : UIBase
{
    public UISystemTitlebar m_titlebar;
    public DaldanexTab m_shopTab;
    public UIShopContent m_content;
    #region  UI MVC
    #region
    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventIDSys.Shop_Show,Show),
            new SysEventData(EventIDSys.Shop_Hide,Hide),
        };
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
        var list = new List<SHOP_TYPE_DATA>();
        foreach (var item in DICT_SHOP_TYPE.Para)
        {
            list.Add(item.Value);
        }
        m_shopTab.SetTabs<UIShopTab>(list);
        m_content.TypeShop();
        m_shopTab.onSwitch = m_content.SwitchTab;
        // The grouping and the onSwitch handler are set before Index, so selecting tab 0 can show
        // the combined list of all types.
        m_shopTab.Index = 0;
    }
    protected override void OnHided(IEvent evt)
    {
    }

    #endregion



    #endregion

    #region  UIEvent绑定
    private void UIEvents()
    {
    }


    #endregion
}
