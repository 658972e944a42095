using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggle widget: the Toggle whose isOn and onValueChanged the screens use.
/// </summary>
public class DaldanexToggle : MonoBehaviour
{
    public Toggle m_toggle;
}
