using UnityEngine;

/// <summary>
/// A layout that holds child items made from a prefab.
/// </summary>
public class DaldanexGrid : MonoBehaviour
{
    /// <summary>
    /// Removes every child. They leave the grid at once and are destroyed at the end of the frame.
    /// </summary>
    public void CleanChildren()
    {
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            Transform child = transform.GetChild(i);
            child.SetParent(null);
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Makes a copy of the prefab as the last child, active (an inactive template works too), and
    /// gives its component T.
    /// </summary>
    public T AddChild<T>(GameObject prefab) where T : Component
    {
        GameObject child = Instantiate(prefab, transform);
        child.SetActive(true);
        return child.GetComponent<T>();
    }
}
