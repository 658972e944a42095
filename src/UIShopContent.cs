/*
 * Groups shop rows by shop type and fills the scroll grid for the chosen tab: index 0 shows every
 * row across all types, any other index shows the rows of the type with that key.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopContent : MonoBehaviour
{
    public DaldanexScrollGrid m_shopScrollGrid;
    Dictionary<int, List<SHOP_DATA>> m_shopDataDict = new Dictionary<int,List<SHOP_DATA>>();
    public void TypeShop()
    {
        // Cleared first because Add throws on a key already present when TypeShop runs again on a
        // later show.
        m_shopDataDict.Clear();
        foreach (var shopType in DICT_SHOP_TYPE.Para)
        {
            var list = new List<SHOP_DATA>();
            foreach (var shop in DICT_SHOP.Para)
            {
                // Example: types 1 and 2 with shops A of type 1, B of type 2 and C of type 1 give
                // {1: [A, C], 2: [B]}.
                if (shop.Value.TYPE.Equals(shopType.Key))
                {
                    list.Add(shop.Value);
                }
            }
            m_shopDataDict.Add(shopType.Key, list);
        }
    }
    public void SwitchTab(int index)
    {
        switch (index)
        {
            case 0:
                var list = new List<SHOP_DATA>();
                foreach (var typeList in m_shopDataDict.Values)
                {
                    foreach (var shopData in typeList)
                    {
                        list.Add(shopData);
                    }
                }
                m_shopScrollGrid.CreateChildren<UIShopItem>(list);
                break;
            default:
                // The tab index is used directly as a type key, and a key missing from the
                // dictionary throws.
                m_shopScrollGrid.CreateChildren<UIShopItem>(m_shopDataDict[index]);
                break;
        }
    }
}
