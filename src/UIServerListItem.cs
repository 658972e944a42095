using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// One row in the server list. It shows a server's address and name and, when clicked, selects that
/// server in its zone through GameLogin.Server.
/// </summary>
public class UIServerListItem : DaldanexScrollGridItem
{
    public DaldanexButton m_button;
    public DaldanexText m_descText;
    public DaldanexText m_valueText;

    /// <summary>
    /// Stays 0 until UIServerListContent calls SetZoneID after the grid is created.
    /// </summary>
    private int m_zoneId = 0;
    private GameServer m_server = null;
    public override void FillData(IList datas, int index)
	{
        // Assumes the list holds GameServer objects; any other element type makes the cast throw.
        m_server = (GameServer)datas[index];
        m_descText.Text = m_server.Address;
        m_valueText.Text = m_server.Name;
        m_button.m_button.onClick.AddListener(OnClicked_GameServerSelected);
	}

    public void SetZoneID(int zoneID)
    {
        m_zoneId = zoneID;
    }

    void OnClicked_GameServerSelected()
    {
        // Sends the stored zone ID along with this row's server ID.
        Singleton<GameLogin>.Instance.Server(m_zoneId, m_server.Id);
    }
}
