/*
 * Zone tab label; it shows the ToString text of its entry, which is the zone name that
 * UIServerList passes in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIServerListTab : DaldanexTabItem
{
    public DaldanexText m_zoneName;

    public override void FillData(IList data, int index)
    {
        m_zoneName.Text = data[index].ToString();
    }
}
