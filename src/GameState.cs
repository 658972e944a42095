/// <summary>  work state  </summary>
/// <remarks>工作模式的信息：stateType 状态类型定义，systems 工作模式可引用的System，childState 子工作模式。</remarks>
public class GameState
{
    public EGameStateType m_stateType;
    public System.Type[] m_systems;
    /// <summary>
    /// Child states nest into a tree of work states. The constructor stores the given arrays as-is,
    /// with no copy and no null check.
    /// </summary>
    public GameState[] m_childState;

    public GameState(EGameStateType stateType, System.Type[] systems, GameState[] childState)
    {
        m_stateType = stateType;
        m_systems = systems;
        m_childState = childState;
    }
}
