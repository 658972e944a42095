/// <summary>
/// An event keyed by an EEventType cast to int, carrying up to two untyped parameters; the
/// one-argument constructor leaves both parameters null.
/// </summary>
public class SysEvent:IEvent
{
    private EEventType m_eventType;
    private object m_param1;
    private object m_param2;

    public SysEvent(EEventType eventType )
    {
        m_eventType = eventType;
    }

    public SysEvent(EEventType eventType, object param1, object param2)
    {
        m_eventType = eventType;
        m_param1 = param1;
        m_param2 = param2;
    }

    public int GetKey()
    {
        return (int)m_eventType;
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
