/*
 * Holds the bag's garbage grouped by type and shows one group at a time. TypeBag buckets the
 * player's collected garbage IDs by type, and SwitchTab fills the scroll grid, type name and
 * description for the chosen tab.
 */
using System.Collections.Generic;

/// <summary>
/// 背包分类内容.
/// </summary>
public class UIBagContent : DaldanexTabContent
{
    public DaldanexText m_typeName;
    public DaldanexText m_typeDescription;
    public DaldanexScrollGrid m_bagScrollGrid;

    private Dictionary<int, List<GARBAGE_DATA>> m_garbageDatas = new Dictionary<int, List<GARBAGE_DATA>>();

    public void TypeBag()
    {
        foreach (var dataType in DICT_GARBAGE_TYPE.Para.Values)
        {
            // Every known type gets an empty list first, so a type with nothing collected still
            // has a bucket for SwitchTab.
            m_garbageDatas.Add(dataType.ID, new List<GARBAGE_DATA>());
        }

        GARBAGE_DATA garbageData;
        foreach (int garbageId in Singleton<GamePlayer>.Instance.Obj.HandBook.Garbages)
        {
            garbageData = null;
            // IDs that are missing from DICT_GARBAGE are skipped.
            if (DICT_GARBAGE.Para.TryGetValue(garbageId, out garbageData))
            {
                m_garbageDatas[garbageData.TYPE].Add(garbageData);
            }
        }
    }
    
    public override void SwitchTab(int index)
    {
        // 填充数据
        m_bagScrollGrid.CreateChildren<UIBagItem>(m_garbageDatas[index + 1]);
        // 填充类型名称
        GARBAGE_TYPE_DATA typeData = null;
        if (DICT_GARBAGE_TYPE.Para.TryGetValue(index + 1, out typeData))
        {
            m_typeName.Text = typeData.NAME;
            m_typeDescription.Text = typeData.DESCRIPTION;
        }
    }
}
