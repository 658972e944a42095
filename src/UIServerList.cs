using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Server list popup. On each show it builds one tab per zone from GameLogin and fills the content
/// area with the selected zone's servers. Unlike the other popups, it does not hide itself on
/// start.
/// </summary>
public class UIServerList : UIBase
{
    public DaldanexTab m_zoneTab;
    public UIServerListContent m_serverListContent;
    public DaldanexPopupFrame m_popup;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventValue.eShowServerList, Show),
            new SysEventData(EventValue.eHideServerList, Hide),
        };
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        UIEvents();
    }

    protected override void OnDestroyed()
    {
    }

	protected override void OnShowed(IEvent evt)
    {
        m_popup.Show();

        var zoneArray = Singleton<GameLogin>.Instance.GetZones();
        // With no zones, only the popup frame is shown and the tabs are left as they were.
        if (zoneArray != null)
        {
            List<string> zoneNames = new List<string>();
            foreach (var zone in zoneArray)
            {
                zoneNames.Add(zone.Name);
            }
            m_zoneTab.SetTabs<UIServerListTab>(zoneNames, null);
            // The closure captures this show's zoneArray. For example, with zones [id 3, id 7],
            // choosing tab 1 calls SetContent(7).
            m_zoneTab.onSwitch = (int x) =>
            {
                int zoneID = zoneArray[x].Id;
                m_serverListContent.SetContent(zoneID);
            };

            // Set after onSwitch is assigned, so any switch this triggers already uses the new
            // zone array.
            m_zoneTab.Index = 0;
        }
    }

    void UIEvents()
    {
    }
}
