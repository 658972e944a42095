using UnityEngine;

/// <summary>
/// The page under a DaldanexTab; it shows what the selected tab holds.
/// </summary>
public abstract class DaldanexTabContent : MonoBehaviour
{
    /// <summary>
    /// Shows the page of the tab at that index.
    /// </summary>
    public abstract void SwitchTab(int index);
}
