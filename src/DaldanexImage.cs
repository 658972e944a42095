using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image widget: loads its sprite through ResLoader from an atlas folder and an icon name.
/// </summary>
public class DaldanexImage : MonoBehaviour
{
    public Image m_image;

    /// <summary>
    /// Loads "atlas/icon", or the icon path alone when the atlas is empty. A path with no sprite
    /// leaves the image empty.
    /// </summary>
    public void CreateSprite(string atlas, string icon)
    {
        if (string.IsNullOrEmpty(atlas))
        {
            CreateSprite(icon);
        }
        else
        {
            CreateSprite(atlas + "/" + icon);
        }
    }

    /// <summary>
    /// Loads the sprite at a path under Resources (e.g. an item's ICON).
    /// </summary>
    public void CreateSprite(string icon)
    {
        m_image.sprite = ResLoader.Load<Sprite>(icon);
    }
}
