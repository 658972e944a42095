/*
 * Timer update modes and a frame info struct. In the flags enum, NoNeedInPursue and
 * Update30NoPursue share the value 2.
 */
using System;

[Flags]
public enum ETimerUpdateType
{
    UpdateIn30 = 0,  //30帧更新
    UpdateIn60,  //每帧都要刷新
    NoNeedInPursue = 2,//30帧更新,但不参与帧追赶
    Update30NoPursue = 2,  //30帧更新,但不参与帧追赶
}
//Unity中最原始的时间信息
public struct FrameInfo
{
    public int m_curLgcFrame;
    public int m_curFrame;
    public float m_curTime;
    public float m_deltaTime;
}

public delegate void TimeChangeDelegate(float oldTime, float newTime);
