/*
 * Shows one collected garbage entry in the bag grid. FillData sets the icon's name and sprite from
 * the GARBAGE_DATA at its index, then picks the border sprite by garbage type.
 */
using UnityEngine;

/// <summary>
/// 分类背包中的项目.
/// </summary>
public class UIBagItem : DaldanexScrollGridItem
{
    public DaldanexIcon m_itemIcon;
    [SerializeField]
    private Sprite m_yellowSprite;
    [SerializeField]
    private Sprite m_blueSprite;
    [SerializeField]
    private Sprite m_greenSprite;
    [SerializeField]
    private Sprite m_redSprite;
    [SerializeField]
    public DaldanexButton m_button;

    private GARBAGE_DATA m_data;

    void Start()
    {
        
    }

    private void OnClick_ShowDetail()
    {
        EventMgr.TriggerEvent(new GameEvent(EGameEvent.AddBagItem, m_data));
    }

    public override void FillData(System.Collections.IList datas, int index)
    {
        m_data = (GARBAGE_DATA) datas[index];
        m_itemIcon.Name = m_data.NAME;
        m_itemIcon.CreateSprite(m_data.ATLAS, m_data.ICON);
        SetBackgroundColor((GarbageType)m_data.TYPE);
    }

    private void SetBackgroundColor(GarbageType garbageType)
    {
        // Dry maps to the yellow sprite, Wet to blue, Recyclable to green and Harmful to red. Any
        // other type leaves the border sprite as it was.
        switch (garbageType)
        {
            case GarbageType.Dry:
                m_itemIcon.m_border.m_image.sprite = m_yellowSprite;
                break;
            case GarbageType.Wet:
                m_itemIcon.m_border.m_image.sprite = m_blueSprite;
                break;
            case GarbageType.Recyclable:
                m_itemIcon.m_border.m_image.sprite = m_greenSprite;
                break;
            case GarbageType.Harmful:
                m_itemIcon.m_border.m_image.sprite = m_redSprite;
                break;
        }
    }
}
