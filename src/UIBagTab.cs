/*
 * Draws one bag tab per garbage type, with its "new" marker. FillData sets the icon and highlight
 * sprites from the GARBAGE_TYPE_DATA row. Selecting the tab asks the player's HandBook to check
 * that type, refreshes the marker and saves the game.
 */
using UnityEngine;

/// <summary>
/// 背包分类Tab.
/// </summary>
public class UIBagTab : DaldanexTabItem
{
    public DaldanexImage m_tabIcon;
    public DaldanexImage m_hasNew;
    private GarbageType m_garbageType;

    public override void OnSelected()
    {
        base.OnSelected();
        // Runs before ShowHasNew so the marker reflects the HandBook's AddNewGarbageTypes after
        // the check.
        Singleton<GamePlayer>.Instance.Obj.HandBook.CheckNewGarbagesType((int) m_garbageType);
        ShowHasNew();
        Singleton<GameSaver>.Instance.Save();
    }

    public override void FillData(System.Collections.IList datas, int index)
    {
        var garbageTypeData = (GARBAGE_TYPE_DATA) datas[index];
        m_garbageType = (GarbageType) garbageTypeData.ID;
        m_tabIcon.CreateSprite(garbageTypeData.TRASH_ATLAS, garbageTypeData.TRASH_ICON);
        m_selectHighLight.CreateSprite(garbageTypeData.TRASH_ATLAS, garbageTypeData.TRASH_LIGHT);
        ShowHasNew();
    }

    private void ShowHasNew()
    {
        if (Singleton<GamePlayer>.Instance.Obj.HandBook.AddNewGarbageTypes.Contains((int) m_garbageType))
        {
            m_hasNew.gameObject.SetActive(true);
        }
        else
        {
            m_hasNew.gameObject.SetActive(false);
        }
    }
}
