using System.Collections;
using UnityEngine;

/// <summary>
/// A scrolling list: one item per datum, made from its item prefab in its grid.
/// </summary>
public class DaldanexScrollGrid : MonoBehaviour
{
    public DaldanexGrid m_grid;
    public DaldanexScrollGridItem m_itemPrefab;

    /// <summary>
    /// Empties the grid, then makes one item per datum, each filled with FillData(datas, i).
    /// </summary>
    public void CreateChildren<T>(IList datas) where T : DaldanexScrollGridItem
    {
        m_grid.CleanChildren();
        for (int i = 0; i < datas.Count; ++i)
        {
            T item = m_grid.AddChild<T>(m_itemPrefab.gameObject);
            item.FillData(datas, i);
        }
    }
}
