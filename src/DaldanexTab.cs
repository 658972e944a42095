using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A row of tabs, one per datum. Setting Index (or clicking a tab) selects that tab and calls
/// onSwitch with its index.
/// </summary>
public class DaldanexTab : MonoBehaviour
{
    public DaldanexGrid m_grid;
    public DaldanexTabItem m_tabPrefab;
    public UnityAction<int> onSwitch;

    private List<DaldanexTabItem> m_tabs = new List<DaldanexTabItem>();
    private int m_index = -1;

    /// <summary>
    /// The selected tab; setting it selects the tab even when it is already selected, so new tabs
    /// and their page are shown.
    /// </summary>
    public int Index
    {
        get
        {
            return m_index;
        }
        set
        {
            m_index = value;
            for (int i = 0; i < m_tabs.Count; ++i)
            {
                if (i != value)
                {
                    m_tabs[i].OnDeselected();
                }
            }
            m_tabs[value].OnSelected();
            if (onSwitch != null)
            {
                onSwitch(value);
            }
        }
    }

    /// <summary>
    /// Replaces the tabs with one per datum, each filled with FillData(datas, i), made from the
    /// given prefab or, when it is null, from m_tabPrefab. No tab is selected until Index is set.
    /// </summary>
    public void SetTabs<T>(IList datas, T prefab = null) where T : DaldanexTabItem
    {
        GameObject source = prefab != null ? prefab.gameObject : m_tabPrefab.gameObject;
        m_grid.CleanChildren();
        m_tabs.Clear();
        m_index = -1;
        for (int i = 0; i < datas.Count; ++i)
        {
            T tab = m_grid.AddChild<T>(source);
            int index = i;
            tab.m_button.onClick.AddListener(() => Index = index);
            tab.FillData(datas, i);
            tab.OnDeselected();
            m_tabs.Add(tab);
        }
    }
}
