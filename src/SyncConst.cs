/// <summary>
/// The frame rate game time is counted in.
/// </summary>
public class SyncConst
{
    /// <summary>
    /// 60 logic frames make one second.
    /// </summary>
    public const int StandardFrameRate = 60;

    /// <summary>
    /// The length of one logic frame, 1/60 s.
    /// </summary>
    public const float FrameTimeValue = 1.0f / StandardFrameRate;
}
