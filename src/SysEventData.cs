/// <summary>
/// Pairs an event key with its handler for a system's event map.
/// </summary>
public struct SysEventData
{
    public int m_key;
    public GameEventHandle m_handle;

    public SysEventData(int key, GameEventHandle handle)
    {
        m_key = key;
        m_handle = handle;
    }
}
