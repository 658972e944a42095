using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button widget: the Button, its label and its icon.
/// </summary>
public class DaldanexButton : MonoBehaviour
{
    public Button m_button;
    public DaldanexText m_buttonText;
    public DaldanexImage m_buttonIcon;

    /// <summary>
    /// Tints the button's image, the colour it shows when not pressed.
    /// </summary>
    public void SetDefaultColor(Color color)
    {
        m_button.image.color = color;
    }
}
