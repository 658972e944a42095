/*
 * One resource entry in a title bar: SetResource stores the item id, sets the icon and count and
 * shows the entry, and UpdateResource can be called again to refresh the count from the player's
 * inventory. The buy button is bound on start only when one is assigned.
 */
using UnityEngine;

public class UIResourceItem : UIBase
{
    /// <summary>
    /// 展示图标
    /// </summary>
    public DaldanexImage m_icon;
    /// <summary>
    /// 展示数量
    /// </summary>
    public DaldanexText m_count;
    /// <summary>
    /// 购买资源 btn
    /// </summary>
    public DaldanexButton m_buyBtn;

    private int m_itemID; // 资源item的id
    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[0];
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
    }
    protected override void OnHided(IEvent evt)
    {
    }
    private void UIEvents()
    {
        if (m_buyBtn != null)
        {
            m_buyBtn.m_button.onClick.AddListener(BuyResource);
        }
    }
    private void BuyResource()
    {
    }
    /// <summary>
    /// 通过资源类型，拿到item的数据
    /// </summary>
    /// <param name="itemID"></param>
    public void SetResource(int itemID)
    {
        // 记录下类型
        m_itemID = itemID;
        // 配置ICON
        ITEMS_DATA itemInfo;
        // With no table row or an empty ICON, the icon keeps whatever sprite it already had.
        if (DICT_ITEMS.Para.TryGetValue(itemID, out itemInfo) && !string.IsNullOrEmpty(itemInfo.ICON))
        {
            var sp = ResLoader.Load<Sprite>(itemInfo.ICON);
            m_icon.m_image.sprite = sp;
        }
        UpdateResource();
        Show();
    }
    public void UpdateResource()
    {
        ObjItem item = Singleton<GamePlayer>.Instance.Obj.FindItem(m_itemID);
        // A null result from FindItem, for an item the player lacks, shows as 0.
        m_count.Text = (item == null ? 0 : item.Count).ToString();
    }
}
