using UnityEngine;

/// <summary>
/// A tip line: its text, shown and hidden by switching its own object.
/// </summary>
public class DaldanexTitleTips : MonoBehaviour
{
    public DaldanexText m_tipsLabel;

    public string Tips
    {
        get
        {
            return m_tipsLabel.Text;
        }
        set
        {
            m_tipsLabel.Text = value;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
