
/// <summary>  EventWaiter  </summary>
/// <remarks>
/// 消息处理器， 用法：当需要等待某个事件，事件回调中调用EventWrapper.Signal接口来结束监听。
/// </remarks>
public class EventWaiter
{
    /// <summary>
    /// Wait time used by the single-argument constructor.
    /// </summary>
    public const float m_defaultWaitTime = 10.0f;
    public int m_eventKey;
    public float m_waitTime;
	public IEvent m_event;
    /// <summary>
    /// Neither constructor sets the state, so it starts at the enum's default zero value.
    /// </summary>
    public EEventWaiterState m_state;
    
    public EventWaiter(int eventKey)
    {
        m_eventKey = eventKey;
        m_waitTime = m_defaultWaitTime;
        // Both constructors leave the event unset until a caller assigns one.
        m_event = null;
    }
    public EventWaiter(int eventKey, float waitTime)
    {
        m_eventKey = eventKey;
        m_waitTime = waitTime;
        m_event = null;
    }
}
