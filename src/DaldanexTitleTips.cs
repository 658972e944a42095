using System.Collections;
using UnityEngine;

/// <summary>
/// A tip line: its text, shown and hidden by switching its own object. A shown tip hides itself
/// after SHOW_TIME seconds, as a toast does.
/// </summary>
public class DaldanexTitleTips : MonoBehaviour
{
    const float SHOW_TIME = 2f;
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
        // A new Show starts the time again.
        StopAllCoroutines();
        StartCoroutine(HideLater());
    }

    IEnumerator HideLater()
    {
        yield return new WaitForSeconds(SHOW_TIME);
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
