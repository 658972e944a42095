/*
 * Saved stack of one item: ID, count and type, with setters for an absolute or an added count.
 */
using UnityEngine;

[System.Serializable]
public class ObjItem : ObjBase {

    public int ItemID;
    public int Count;
    public int Type;

    public ObjItem()
    {

    }

    public ObjItem(int itemID, int count = 0, int type = 0)
    {
        ItemID = itemID;
        Type = type;
        Count = count;
    }

    public void SetCount(int count)
    {
        Count = count;
    }

    public void AddCount(int addCount)
    {
        Count += addCount;
    }
}
