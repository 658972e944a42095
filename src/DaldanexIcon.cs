using UnityEngine;

/// <summary>
/// Item icon widget: the sprite, the name, the count ("x5") and a border image.
/// </summary>
public class DaldanexIcon : MonoBehaviour
{
    public DaldanexImage m_icon;
    public DaldanexText m_nameLabel;
    public DaldanexText m_countLabel;
    public DaldanexImage m_border;

    private int m_count;

    public string Name
    {
        get
        {
            return m_nameLabel.Text;
        }
        set
        {
            m_nameLabel.Text = value;
        }
    }

    /// <summary>
    /// The count label shows "x" and the count.
    /// </summary>
    public int Count
    {
        get
        {
            return m_count;
        }
        set
        {
            m_count = value;
            m_countLabel.Text = "x" + value;
        }
    }

    public void CreateSprite(string atlas, string icon)
    {
        m_icon.CreateSprite(atlas, icon);
    }
}
