using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text widget: Text sets the text of its UnityEngine.UI.Text.
/// </summary>
public class DaldanexText : MonoBehaviour
{
    public Text m_text;

    public string Text
    {
        get
        {
            return m_text.text;
        }
        set
        {
            m_text.text = value;
        }
    }
}
