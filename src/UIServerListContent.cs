using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Fills the server grid for one zone and tags each created item with that zone's ID.
/// </summary>
public class UIServerListContent : MonoBehaviour
{
    public DaldanexScrollGrid m_serverItems;

    public void SetContent(int zoneID)
    {
        var serverArray = Singleton<GameLogin>.Instance.GetServersByZoneID(zoneID);
        // A null server list leaves the grid unchanged.
        if (serverArray != null)
        {
            m_serverItems.CreateChildren<UIServerListItem>(serverArray);
            // Items get the zone ID through this walk because FillData receives only the server
            // entry, not the zone.
            foreach (var item in m_serverItems.m_grid.transform)
            {
                UIServerListItem serverItem = ((Transform)item).GetComponent<UIServerListItem>();
                // Grid children without a UIServerListItem component are skipped.
                if (serverItem != null)
                {
                    serverItem.SetZoneID(zoneID);
                }
            }
        }
    }
}
