using System.Collections;
using UnityEngine;

/// <summary>
/// An item of a DaldanexScrollGrid, filled from one datum of the grid's list.
/// </summary>
public abstract class DaldanexScrollGridItem : MonoBehaviour
{
    /// <summary>
    /// The game's event manager, for items that raise events.
    /// </summary>
    protected EventManager EventMgr
    {
        get
        {
            return GameSystem.EventMgr;
        }
    }

    /// <summary>
    /// Shows datas[index].
    /// </summary>
    public abstract void FillData(IList datas, int index);
}
