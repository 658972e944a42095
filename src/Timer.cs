using System;

public enum ETimerType
{
    MainPlane = 0,      //主方案计时器
    NonMainPlane,       //副方案计时器（不参与帧追赶）
    BoardAndScene,      //公告、场景用的计时器(观战用帧)
    Count,
    /// <summary>
    /// This shares the value 4 with no other member, while Count = 3 counts the first three types.
    /// </summary>
    FromParent = 4,
};
[Flags]
public enum ETimerUpdateType
{
    /// <summary>
    /// UpdateIn30 is 0, so under [Flags] it cannot be tested with HasFlag.
    /// </summary>
    UpdateIn30 = 0,  //30帧更新
    UpdateIn60,  //每帧都要刷新
    NoNeedInPursue = 2,//30帧更新,但不参与帧追赶
    /// <summary>
    /// This is an alias of NoNeedInPursue and has the same value 2.
    /// </summary>
    Update30NoPursue = 2,  //30帧更新,但不参与帧追赶
}
public enum ETimeDriveType
{
    Frame60,
    Frame30,
    Time,
};
//Unity中最原始的时间信息
public struct FrameInfo
{
    public int m_curLgcFrame;
    public int m_curFrame;
    public float m_curTime;
    public float m_deltaTime;
}

public delegate void TimeChangeDelegate(float oldTime, float newTime);
public interface ITimingable
{
    void SetCurTime(FrameTimeData frameTimeData);
    void Play(FrameTimeData frameTimeData);
    void Pause();
    void TimerUpdateNew(FrameTimeData frameTimeData);
};
