/*
 * Records which garbage IDs the player has collected and which garbage types have gained entries
 * not yet viewed. HasNew stays true while any type is pending.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ObjHandBook
{
    public List<int> Garbages { get; set; } //垃圾缓存

    public List<int> AddNewGarbageTypes { get; set; } //刷新的垃圾类型
    public bool HasNew
    {
        get
        {
            return AddNewGarbageTypes.Count > 0;
        }
    }

    public ObjHandBook()
    {
        Garbages = new List<int>();
        AddNewGarbageTypes = new List<int>();
    }

    public void AddGarbage(int garbageID)
    {
        GARBAGE_DATA garbageData = null;
        // Only IDs that are in the garbage table and not yet collected get added, so repeated and
        // unknown IDs do nothing.
        if (DICT_GARBAGE.Para.TryGetValue(garbageID, out garbageData) && !Garbages.Contains(garbageID))
        {
            Garbages.Add(garbageID);
            if (!AddNewGarbageTypes.Contains(garbageData.TYPE))
            {
                AddNewGarbageTypes.Add(garbageData.TYPE);
            }
        }
    }

    public void CheckNewGarbagesType(int type)
    {
        // Clears the pending mark for one type. A type that is not pending is left alone.
        if (AddNewGarbageTypes.Contains(type))
        {
            AddNewGarbageTypes.Remove(type);
        }
    }
}
