/*
 * Saved inventory as a list of items keyed by ItemID, searched linearly.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ObjBag : ObjBase
{

    public List<ObjItem> Items;

    public ObjBag()
    {
        Items = new List<ObjItem>();
    }

    public ObjItem FindItem(int itemID)
    {
        ObjItem item = null;
        item = Items.Find(x=>x.ItemID == itemID);
        return item;
    }

    /// <summary>
    /// A new ID adds an item with this count and type. For an existing ID the count is added and
    /// type is ignored, so a negative count reduces the stack.
    /// </summary>
    public void UpdateItem(int itemID, int  count = 0, int type = 0)
    {
        ObjItem item = null;
        item = Items.Find(x=>x.ItemID == itemID);
        if(item == null)
        {
            item = new ObjItem(itemID,count,type);
            Items.Add(item);
        }
        else 
        {
            item.AddCount(count);
        }
    }
}
