using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// On/off switch. A click flips Value and calls onValueChange with the new value; setting Value in
/// code only shows it.
/// </summary>
public class DaldanexSwitch : MonoBehaviour
{
    public Button m_button;
    /// <summary>
    /// Shown while the switch is on.
    /// </summary>
    public DaldanexImage m_onImage;
    public UnityAction<bool> onValueChange;

    private bool m_value;

    public bool Value
    {
        get
        {
            return m_value;
        }
        set
        {
            m_value = value;
            m_onImage.gameObject.SetActive(value);
        }
    }

    #region Unity
    private void Awake()
    {
        m_button.onClick.AddListener(OnClicked);
    }
    #endregion

    private void OnClicked()
    {
        Value = !Value;
        if (onValueChange != null)
        {
            onValueChange(Value);
        }
    }
}
