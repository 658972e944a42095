/*
 * Game system that owns the FrameTimeData clock and the objects whose timing follows it. While
 * playing, each SysUpdate passes Unity's frame delta to FrameTimeData. Registered ITimingable
 * objects receive the clock when they register and on every CurTime change, and are told to play
 * or pause along with it. Pauses are recorded by type, so play resumes only after every pause type
 * has been lifted.
 */
using UnityEngine;
using System.Collections.Generic;

//表示游戏中需要管理的时间类型(比如有些时间类型需要加减速度, 或者跟随时间暂停)
public interface ITimingable
{
    void SetCurTime(FrameTimeData frameTimeData);
    void Play(FrameTimeData frameTimeData);
    void Pause();
    void Destroy();

    void DPFrameSync(uint friendCurFrame, uint friendFrameRate);
}

//时间管理类
public class TimeManager : GameSystem
{
    /// <summary>
    /// NormalFrameSpeed is the speed value that FrameTimeData treats as normal speed when scaling
    /// deltas.
    /// </summary>
    public const float StandardFrameTime = 1.0f / SyncConst.StandardFrameRate;
    public const float StandardFrameRate = SyncConst.StandardFrameRate;
    public const int NormalFrameSpeed = (int)(StandardFrameRate);     //60倍速，表示 1秒有60个逻辑帧
    //记录时间信息
    public FrameTimeData m_frameTimeData = new FrameTimeData();
    //需要管理的时间列表
    private List<ITimingable> m_timingableList = new List<ITimingable>();
    //需要暂停的时间类型
    private Dictionary<EPauseType, int> m_dicPauseType = new Dictionary<EPauseType, int>();
    //游戏时间是否在运行
    private bool m_isPlaying = false;

    public override void SysInitial()
    {
        base.SysInitial();
    }

    //状态进入后立即执行
    public override bool SysEnter()
    {
        // A fresh clock on every state entry; setting CurTime to 0 pushes that start to registered
        // objects. Time only starts by itself in the Game configuration.
        m_frameTimeData = new FrameTimeData();
        CurTime = 0;

        if (GameRoot.ConfigType == EGameRootCfgType.Game)
        {
            Play();
        }

        return false;
    }

    public override void SysLeave()
    {
        Pause();
    }

    //获取特定时间类型的 deltaTime 
    public float GetDeltaTime(ETimerType timerType)
    {
        return GetDeltaTime(timerType, ETimeDriveType.Time);
    }
    public float GetDeltaTime(ETimerType timerType, ETimeDriveType driveType)
    {
        // Out-of-range types such as MAX return zero instead of indexing past the array;
        // GetCurTime and GetCurFrame do the same.
        if (timerType >= ETimerType.MAX)
        {
            return 0f;
        }
        return m_frameTimeData.m_timerUpdateDatas[(int)timerType].GetDeltaTime(driveType);
    }

    //获取特定时间类型的 curTime 
    public float GetCurTime(ETimerType timerType)
    {
        return GetCurTime(timerType, ETimeDriveType.Time);
    }
    public float GetCurTime(ETimerType timerType, ETimeDriveType driveType)
    {
        if (timerType >= ETimerType.MAX)
        {
            return 0f;
        }
        return m_frameTimeData.m_timerUpdateDatas[(int)timerType].GetCurTime(driveType);
    }

    //获取特定时间类型的 curFrame 
    public int GetCurFrame(ETimerType timerType)
    {
        if (timerType < ETimerType.MAX)
        {
            // Frames default to the Frame60 drive, while time and delta default to the Time drive.
            return GetCurFrame(timerType, ETimeDriveType.Frame60);
        }
        return 0;
    }
    public int GetCurFrame(ETimerType timerType, ETimeDriveType driveType)
    {
        if (timerType >= ETimerType.MAX)
        {
            return 0;
        }
        return m_frameTimeData.m_timerUpdateDatas[(int)timerType].GetCurFrame(driveType);
    }

    /// <summary>
    /// Frame count and average frame rate since the last time reset, passed on for DP sync.
    /// </summary>
    public uint DPSyncFrame { get { return (uint)m_frameTimeData.PhysicFrameCnt; } }
    public uint DPSyncFrameRate { get { return (uint)m_frameTimeData.PhysicFrameRate; } }

    public bool IsPlaying { get { return m_isPlaying; } }

    //添加对时间的引用
    public void RegisterTimingable(ITimingable timingable)
    {
        // A duplicate registration is ignored; a new object is first set to the current time, then
        // started if the clock is running.
        if (m_timingableList.Contains(timingable))
        {
            return;
        }

        m_timingableList.Add(timingable);
        timingable.SetCurTime(m_frameTimeData);
        if (IsPlaying)
        {
            timingable.Play(m_frameTimeData);
        }
    }

    //删除对时间的引用
    public void UnRegisterTimingable(ITimingable timingable)
    {
        m_timingableList.Remove(timingable);
    }

    //通过帧数获取时间(通用于所有时间类型, 因为当前帧也是计算所有时间类型的统一快照)
    public float GetTimeFromFrame(int frame)
    {
        return frame * StandardFrameTime;
    }
    //通过时间获取帧数
    public int GetFrameFromTime(float time)
    {
        // Rounds down, so 2.9 frames' worth of time gives frame 2.
        return Mathf.FloorToInt(time * StandardFrameRate);
    }

    //设置当前时间(用于快进时间, 在游戏刚开始的时间, 或者录像播放中配合FrameTimeData使用)
    public float CurTime
    {
        set
        {
            // FrameTimeData rounds the value down to a whole frame, and the result is pushed to
            // every registered object.
            m_frameTimeData.SetCurTime(value);

            for (int i = 0; i < m_timingableList.Count; ++i)
            {
                m_timingableList[i].SetCurTime(m_frameTimeData);
            }
        }
    }

    //恢复所有时间类型的运行(仍有暂停类型时不恢复)
    public void Play(EPauseType pauseType = EPauseType.Normal)
    {
        // Example: Pause(A), Pause(B), Play(A) leaves time paused, and Play(B) then resumes it.
        // Play with no pause recorded resumes at once.
        if (m_dicPauseType != null)
        {
            if (m_dicPauseType.ContainsKey(pauseType))
            {
                m_dicPauseType.Remove(pauseType);
            }

            if (m_dicPauseType.Count > 0)
            {
                return;
            }
        }

        m_isPlaying = true;
        for (int i = 0; i < m_timingableList.Count; ++i)
        {
            ITimingable timingable = m_timingableList[i];
            timingable.Play(m_frameTimeData);
        }
    }

    //暂停所有时间类型, 其中重要的时间类型都是一致, 所以游戏逻辑暂停
    public void Pause(EPauseType pauseType = EPauseType.Normal)
    {
        // Stops at once whatever the type; a type is recorded only once, so a single Play of that
        // type lifts it.
        m_isPlaying = false;
        for (int i = 0; i < m_timingableList.Count; ++i)
        {
            ITimingable timingable = m_timingableList[i];
            timingable.Pause();
        }

        if (m_dicPauseType != null && !m_dicPauseType.ContainsKey(pauseType))
        {
            m_dicPauseType.Add(pauseType, 1);
        }
    }

    public override void SysUpdate()
    {
        // Game time follows the frames while playing.
        if (m_isPlaying)
        {
            // Only the plain FrameTimeData.SysUpdate is driven here, capped at
            // MaxLogicFramePerSysUpdate frames per call.
            m_frameTimeData.SysUpdate(Time.deltaTime);
        }
    }

    public void DPFrameSync(uint friendCurFrame, uint friendFrameRate)
    {
        m_frameTimeData.DPFrameSync(friendCurFrame, friendFrameRate);
    }
    public void DPFrameSyncReEnter(uint friendCurFrame, uint friendFrameRate)
    {
        m_frameTimeData.DPFrameSyncReEnter(friendCurFrame, friendFrameRate);
    }

    //为了给录像重新开始往下一关计时, 暂停时间暂时不重置
    public void ResetWhenNextStage()
    {
        // FrameTimeData resets its counters and the Frame_60 and Frame_30 timers, while recorded
        // pauses and the play state stay as they are.
        m_frameTimeData.ResetWhenNextStage();
    }
}
