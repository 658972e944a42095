/*
 * Fills a gift entry's icon from its item data's atlas and icon; the count is left unchanged.
 */
using UnityEngine;

public class UIGiftItem : MonoBehaviour
{
    public DaldanexImage m_icon;
    public DaldanexText m_count;

    public void FillData(GiftData giftData)
    {
        m_icon.CreateSprite(giftData.m_itemData.ATLAS, giftData.m_itemData.ICON);
    }
}
