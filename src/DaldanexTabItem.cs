using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tab of a DaldanexTab. Clicking its button selects it; the highlight shows while selected.
/// </summary>
public abstract class DaldanexTabItem : DaldanexScrollGridItem
{
    public Button m_button;
    public DaldanexImage m_selectHighLight;

    public virtual void OnSelected()
    {
        m_selectHighLight.gameObject.SetActive(true);
    }

    public void OnDeselected()
    {
        m_selectHighLight.gameObject.SetActive(false);
    }
}
