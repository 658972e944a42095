/// <summary>
/// Wraps a network response as an event: the key is the given ID, the first parameter the message,
/// the second always null.
/// </summary>
public class NetEvent:IEvent
{
    private int m_eventID;
    private CSMsgResponse m_msg;

    public NetEvent(int eventID, CSMsgResponse msg)
    {
        m_eventID = eventID;
        m_msg = msg;
    }

    public int GetKey()
    {
        return m_eventID;
    }

    public object GetParam1()
    {
        return m_msg;
    }

    public object GetParam2()
    {
        return null;
    }

}
