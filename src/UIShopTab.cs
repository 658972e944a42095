/*
 * Fills a shop tab's icon from the SHOP_TYPE_DATA at its index in the list UIShop passes to
 * SetTabs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DaldanexDataLoader;

public class UIShopTab : DaldanexTabItem
{
    public DaldanexImage m_tabIcon;
    public override void FillData(IList datas, int index)
    {
        var tabData = (SHOP_TYPE_DATA)datas[index];
        m_tabIcon.CreateSprite(tabData.ATLAS,tabData.ICON);
    }
}
