/// <summary>
/// The logic frame rate the frame tracks are scaled by (TimerUpdateData).
/// </summary>
public class LogicSystem
{
    /// <summary>
    /// 逻辑帧频, 60.
    /// </summary>
    public const int LogicFrame = 60;

    /// <summary>
    /// 逻辑帧频时差, 1/60 s.
    /// </summary>
    public const float LogicFrameDelta = 1.0f / LogicFrame;
}
