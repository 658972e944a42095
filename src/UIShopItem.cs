/*
 * One shop grid cell: FillData reads the SHOP_DATA at its index, shows the reward item's name,
 * count and sprite, and puts the spend item's icon and the price on the buy button; a click only
 * logs the reward id and name.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopItem : DaldanexScrollGridItem
{
    public DaldanexIcon m_shopItemIcon;
    public DaldanexButton m_buyBtn;
    private int m_itemId;
    private SHOP_DATA m_shopItemInfo;
    private ITEMS_DATA m_rewardItem;
    private ITEMS_DATA m_spendItem;
    public override void FillData(System.Collections.IList data, int index)
    {
        m_shopItemInfo = (SHOP_DATA)data[index];
        // The reward id is kept in m_itemId in the same step; an id missing from DICT_ITEMS
        // throws, as does SPEND_ITEM below.
        m_rewardItem = DICT_ITEMS.Para[m_itemId = m_shopItemInfo.REWARD];
        m_shopItemIcon.Name = m_rewardItem.NAME;
        m_shopItemIcon.Count = m_shopItemInfo.REWARD_COUNT;
        m_shopItemIcon.CreateSprite(m_rewardItem.ATLAS, m_rewardItem.ICON);

        m_spendItem = DICT_ITEMS.Para[m_shopItemInfo.SPEND_ITEM];
        m_buyBtn.m_buttonIcon.CreateSprite(m_spendItem.ICON);
        m_buyBtn.m_buttonText.Text = m_shopItemInfo.PRICE.ToString();
        m_buyBtn.m_button.onClick.AddListener(OnShopItemClick);
    }
    private void OnShopItemClick()
    {
        Debugger.Log("ItemId:{0},ItemName:{1}", m_itemId, m_rewardItem.NAME);
    }
}
