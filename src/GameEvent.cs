/// <summary>
/// Carries an integer event key and up to two untyped parameters for the event manager; any
/// parameter a constructor does not take stays null. The three constants give GameEvent-side names
/// to EventValue's reconnect keys.
/// </summary>
public class GameEvent : IEvent
{
    // The network raises these under the keys the Net screen listens to.
    public const int BeginReConnect = EventValue.eReconnectNetDisconnected;
    public const int ReConnectCheckServerVersion = EventValue.eReconnectNetConnecting;
    public const int ReconnectComplete = EventValue.eReconnectNetConnected;

    private int m_key;
    private object m_param1;
    private object m_param2;

    public GameEvent(int k)
    {
        m_key = k;
    }

    public GameEvent(int k, object p1)
    {
        m_key = k;
        m_param1 = p1;
    }

    public GameEvent(int k, object p1, object p2)
    {
        m_key = k;
        m_param1 = p1;
        m_param2 = p2;
    }

    public int GetKey()
    {
        return m_key;
    }

    public object GetParam1()
    {
        return m_param1;
    }

    public object GetParam2()
    {
        return m_param2;
    }
}
