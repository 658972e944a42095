/// <summary>
/// A plain class with one instance, made on first use.
/// </summary>
public class Singleton<T> where T : new()
{
    private static readonly object m_lock = new object();
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (m_lock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new T();
                    }
                }
            }
            return m_instance;
        }
    }
}
