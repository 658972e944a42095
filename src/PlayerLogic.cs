//广播在游戏中产生的事件给客户端
public delegate void DVoid();
/// <summary>
/// Event handler signature; UISign's Sign_Update handler returns false.
/// </summary>
public delegate bool GameEventHandle(IEvent evt);
