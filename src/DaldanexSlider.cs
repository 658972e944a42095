using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider widget: the Slider whose value and onValueChanged the screens use.
/// </summary>
public class DaldanexSlider : MonoBehaviour
{
    public Slider m_slider;
}
