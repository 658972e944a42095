/*
 * One cell of the sign-in grid, filled from a sign activity entry. FillData sets the localized day
 * label, an item icon for reward type 1, and the reward count. UISign reads Day and RewardType to
 * mark received days and to decide on the double tip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISignItem : DaldanexScrollGridItem
{
    public DaldanexText m_day;
    public DaldanexIcon m_icon;
    public DaldanexImage m_recived;
    private SIGN_ACTIVITY_DATA m_signData;

    public int RewardType
    {
        get
        {
            if (m_signData == null) return 0;
            return m_signData.REWARD_TYPE;
        }
    }

    public int Day
    {
        get
        {
            // Before FillData this returns 0, which never equals signedDay+1 in UISign.
            if (m_signData == null) return 0;
            return m_signData.DAY;
        }
    }

    public void UpdateSignState(bool signed)
    {
        m_recived.gameObject.SetActive(signed);
    }

    public override void FillData(IList datas, int index)
    {
        m_signData = (SIGN_ACTIVITY_DATA)datas[index];
        string tips = DICT_COMMON_LABEL.Para[54].DESCRIPTION;
        tips = DaldanexTextLocalization.GetTranslageText(tips);
        tips = string.Format(tips, m_signData.DAY);
        m_day.Text = tips;
        

        string itemIcon = string.Empty;
        string atlas = string.Empty;
        switch (m_signData.REWARD_TYPE)
        {
            case 1:
                ITEMS_DATA itemData = null;
                if (DICT_ITEMS.Para.TryGetValue(m_signData.REWARD, out itemData))
                {
                    itemIcon = itemData.ICON;
                    atlas = itemData.ATLAS;
                }
                break;
        }
        // Reward types other than 1, and item IDs missing from DICT_ITEMS, create no sprite.
        if (!string.IsNullOrEmpty(itemIcon))
        {
            m_icon.CreateSprite(atlas,itemIcon);
        }
        m_icon.Count = m_signData.REWARD_COUNT;
        // The count label is hidden only for a count of exactly 1.
        m_icon.m_countLabel.gameObject.SetActive(m_icon.Count != 1);
    }
}
