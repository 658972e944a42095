using UnityEngine;

/// <summary>
/// A component with one instance: found in the scene, or made on a new GameObject that is kept
/// across scene loads.
/// </summary>
public class UnitySingleton<T> : MonoBehaviour where T : Component
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<T>();
                if (m_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    m_instance = obj.AddComponent<T>();
                }
            }
            return m_instance;
        }
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (m_instance == null)
        {
            m_instance = this as T;
        }
        else if (m_instance != this)
        {
            // A second instance gives way to the first.
            Destroy(gameObject);
        }
    }
}
