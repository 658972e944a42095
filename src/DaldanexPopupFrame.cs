using UnityEngine;

/// <summary>
/// The frame of a popup window; Show opens it.
/// </summary>
public class DaldanexPopupFrame : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
