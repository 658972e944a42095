/*
 * Turns real frame deltas into fixed-step game time for each ETimerType. SysUpdate, or
 * SysUpdateForDP in the DP sync mode that keeps both sides' time in step, pushes an aim time
 * forward. UpdateTimerData then advances a logic time toward that aim in whole 60-rate frames, up
 * to a capped number per call, and feeds the frame counts, remainders and speed-scaled deltas into
 * every TimerUpdateData. SetCurTime, DPFrameSyncReEnter and ResetWhenNextStage rewrite the shared
 * aim, logic and counter state together, so later updates start from one consistent point.
 */
using UnityEngine;
//游戏里使用的几种时间
public enum ETimerType
{
    Frame_60,   //60帧的时间(大部分游戏逻辑都用)
    Frame_30,   //30帧的时间(目前暂时没有游戏逻辑用到)
    Any,        //随便什么时间(一般用于UI)
    MAX
};

//更新时时间的驱动方式
public enum ETimeDriveType
{
    Time,
    Frame60 = 1,
    Frame30 = 2
};

// 游戏时间管理类
public class FrameTimeData
{
    /// <summary>
    /// Caps on the 60-rate frames one UpdateTimerData call may advance; SysUpdateForDP uses the
    /// larger cap so a lagging side catches up faster.
    /// </summary>
    public const int MaxLogicFramePerSysUpdate = 3;
    public const int MaxLogicFramePerSysUpdateInDP = 6;

    //double play time adjust
    const float DpMaxAimFrameRate = 70;
    /// <summary>
    /// SysUpdateForDP divides the frame lead of the friend by this, and DpMaxAimFrameRate caps the
    /// rate that results.
    /// </summary>
    const float DpNormalPurseTime = 1;
    float m_dpAimFrameRate;

  /// <summary>
  /// One entry per ETimerType below MAX, indexed by the enum value.
  /// </summary>
  public TimerUpdateData[] m_timerUpdateDatas;

  /// <summary>
  /// Per-type speed in the units of TimeManager.NormalFrameSpeed, which counts as normal speed.
  /// </summary>
  private int[] m_frameSpeeds;

    private float m_realPlayTime;
    public int PhysicFrameCnt { get { return m_60FrameCnt; } }
    public int PhysicFrameRate { get { return (int)(m_60FrameCnt / m_realPlayTime); } }
  /// <summary>
  /// m_aimTime is where game time should be, m_logicTime is how far frames have actually run, and
  /// m_lastAimTime is the aim before its latest advance; starting it at -1 lets the first update
  /// advance the aim.
  /// </summary>
  private float m_aimTime = 0;        // 目标间隔时间
  private float m_logicTime = 0;      // 实际间隔时间
  private int m_60FrameCnt = 0;
  private int m_30FrameCnt = 0;
  private float m_lastAimTime = -1;

    //用于双击竞技场, 为了同步双方的时间
    private uint m_friendSyncFrame;
    /// <summary>
    /// Anchor for extrapolating the friend's frame: the frame and rate the friend reported and the
    /// local real play time when the report was stored.
    /// </summary>
    private uint m_friendSyncFrameRate = SyncConst.StandardFrameRate;
    private float m_friendSyncSysTime;
    private uint m_friendCurFrame;

  public FrameTimeData()
  {
    //-初始化每个时间类型的帧统计数据
    m_timerUpdateDatas = new TimerUpdateData[(int)ETimerType.MAX];
    for (int i = 0; i < (int)ETimerType.MAX; ++i)
    {
      m_timerUpdateDatas[i] = new TimerUpdateData();
    }
    //-初始化时间类型的倍速
    m_frameSpeeds = new int[(int)ETimerType.MAX];
    for (int i = 0; i < m_frameSpeeds.Length; ++i)
    {
      m_frameSpeeds[i] = TimeManager.NormalFrameSpeed;
    }
  }

    /// <summary>
    /// Stores the friend's frame and rate with the current real play time, so SysUpdateForDP
    /// extrapolates from this point on.
    /// </summary>
    public void DPFrameSync(uint friendCurFrame, uint friendFrameRate)
    {
        m_friendSyncFrame = friendCurFrame;
        m_friendSyncFrameRate = friendFrameRate;
        m_friendSyncSysTime = m_realPlayTime;
    }
    public void DPFrameSyncReEnter(uint friendCurFrame, uint friendFrameRate)
    {
        // Jumps straight to the friend's frame: converts it to time, resets the aim, logic time,
        // counters and every timer to it, then re-anchors the sync. Unlike SetCurTime, the frame
        // is taken as given with no rounding.
        float time = friendCurFrame * SyncConst.FrameTimeValue;
        for(int i =0; i < (int)ETimerType.MAX; ++i)
        {
            m_timerUpdateDatas[i].SetCurTime(time);
        }
        m_logicTime = time;
        m_lastAimTime = time;
        m_aimTime = time;
        m_60FrameCnt = (int)friendCurFrame;
        m_30FrameCnt = m_60FrameCnt/2;
        m_realPlayTime = time;
        DPFrameSync(friendCurFrame, friendFrameRate);

        Debugger.Log("DPFrameSyncReEnter: {0} {1}", friendCurFrame, friendFrameRate);
    }

    public void SysUpdateForDP(float deltaTime)
    {
        m_realPlayTime += deltaTime;
        // Estimated friend frame: seconds since the anchor times the friend's rate, plus the
        // anchored frame.
        m_friendCurFrame = (uint)((m_realPlayTime - m_friendSyncSysTime) * m_friendSyncFrameRate + m_friendSyncFrame);

        m_dpAimFrameRate = SyncConst.StandardFrameRate;
        // Only a lead by the friend speeds this side up. Example: a friend rate of 60 and a lead
        // of 5 frames gives 5 / 1 + 60 = 65, clamped between the standard rate and 70, so
        // deltaTime is scaled by 65 over the standard rate.
        if (m_friendCurFrame > m_60FrameCnt)
        {
            m_dpAimFrameRate = Mathf.Max(SyncConst.StandardFrameRate, Mathf.Min(DpMaxAimFrameRate, ((m_friendCurFrame - m_60FrameCnt) / DpNormalPurseTime + m_friendSyncFrameRate)));
        }

        float timeDelta = deltaTime * m_dpAimFrameRate / SyncConst.StandardFrameRate;

        // The aim only grows once logic time has reached the point where the previous aim step
        // began; while capped updates lag further behind, new real time is dropped instead of
        // piling up.
        if (m_logicTime >= m_lastAimTime)
        {
            m_lastAimTime = m_aimTime;
            m_aimTime += timeDelta;
        }
        UpdateTimerData(MaxLogicFramePerSysUpdateInDP);
    }

  //计算出目标间隔时间和实际间隔时间
  //并根据目标帧要求累积达到目标帧要求所需要的实际间隔时间
  //再根据实际间隔时间来计算出每个时间类型的当前时间和帧信息
  public void SysUpdate(float deltaTime) 
  {
        m_realPlayTime += deltaTime;

    // Same gating as in SysUpdateForDP, but with the unscaled deltaTime and the smaller frame cap.
    if (m_logicTime >= m_lastAimTime)
    {
      m_lastAimTime = m_aimTime;
      m_aimTime += deltaTime;
    }
        UpdateTimerData(MaxLogicFramePerSysUpdate);
    }

    private void UpdateTimerData(int maxLogicFramePerSysUpdate)
    {
        int maxLogicFramePerUpdate = maxLogicFramePerSysUpdate;
        // Whole 60-rate frames between the frames counted so far and the aim time.
        int frame60 = (int)(m_aimTime / SyncConst.FrameTimeValue - m_60FrameCnt);
        float time60 = 0.0f;
        float timeDelta = 0.0f;
        // Within the cap, logic time jumps to the aim and time60 keeps the fraction past the last
        // whole frame. Beyond the cap, with 10 frames pending and a cap of 3, logic time advances
        // 3 frame lengths, time60 stays 0 and the other 7 wait for later calls.
        if (frame60 <= maxLogicFramePerUpdate)
        {
            timeDelta = m_aimTime - m_logicTime;
            m_logicTime = m_aimTime;
            time60 = m_logicTime % SyncConst.FrameTimeValue;
        }
        else
        {
            frame60 = maxLogicFramePerUpdate;
            timeDelta = maxLogicFramePerUpdate * SyncConst.FrameTimeValue;
            m_logicTime += timeDelta;
        }

    int frame30 = 0;
    // 30-rate frames come from logic time at half the standard rate; frame30 counts those not yet
    // counted and is never negative, and time30 is the time past the last 30-rate boundary.
    int testFrame30 = (int)(m_logicTime * SyncConst.StandardFrameRate / 2.0f);
    if (m_30FrameCnt < testFrame30)
    {
        frame30 = testFrame30 - m_30FrameCnt;
    }
    else
    {
        frame30 = 0;
    }
    float time30 = m_logicTime - testFrame30 * SyncConst.FrameTimeValue * 2;

    for (int i = 0; i < (int)ETimerType.MAX; ++i)
    {
        TimerUpdateData timerData = m_timerUpdateDatas[i];
        // Every type gets the same frame counts with its own speed; 1 and 2 are the step sizes of
        // the 60-rate and 30-rate frame data.
        timerData.m60FrameData.UpdateFrameUpdateData(frame60, m_frameSpeeds[i], 1, time60);
        timerData.m30FrameData.UpdateFrameUpdateData(frame30, m_frameSpeeds[i], 2, time30);

        // Speed scales the delta: half of NormalFrameSpeed halves it, so each type's curTime and
        // curFrame run at their own pace.
        timerData.mTimeData.m_deltaTime = timeDelta * m_frameSpeeds[i] / TimeManager.NormalFrameSpeed;
        timerData.mTimeData.m_curTime += timerData.mTimeData.m_deltaTime;

        //时间戳转帧
        timerData.mTimeData.m_curFrame = (int)(timerData.mTimeData.m_curTime / SyncConst.FrameTimeValue);
    }
    
    // The counters advance after the loop, so the frame deltas above are measured against the
    // previous counts.
    m_60FrameCnt += frame60;
    m_30FrameCnt += frame30;

  }
  // 滤掉无法整除帧时长的时间
  public void SetCurTime(float time)
  {
    // Rounds down to a whole frame, so 2.5 frame lengths become 2 and the counters derived below
    // match the time exactly.
    time = (int)(time / SyncConst.FrameTimeValue) * SyncConst.FrameTimeValue;

    for (int i = 0; i < (int)ETimerType.MAX; ++i)
    {
        m_timerUpdateDatas[i].SetCurTime(time);
    }

    m_logicTime = time;
    m_lastAimTime = time;
    m_aimTime = time;
    m_60FrameCnt = (int)(m_logicTime / SyncConst.FrameTimeValue);
    m_30FrameCnt = m_60FrameCnt / 2;
        m_realPlayTime = time;
    }

  public void ResetWhenNextStage()
  {
    // Back to the constructed start, including lastAim -1. Only the Frame_60 and Frame_30 timers
    // are reset; Any keeps its time, and the per-type speeds stay as they are.
    m_realPlayTime = 0;
    m_60FrameCnt = 0;
    m_30FrameCnt = 0;
    m_logicTime = 0;
    m_lastAimTime = -1;
    m_aimTime = 0;

    m_timerUpdateDatas[(int)ETimerType.Frame_30].SetCurTime(0);
    m_timerUpdateDatas[(int)ETimerType.Frame_60].SetCurTime(0);
  }
  public void ChangeTimeSpeed(ETimerType timerType, float speed)
  {
        // The speed is truncated to an int: a factor of 1.5 stores (int)(NormalFrameSpeed * 1.5).
        m_frameSpeeds[(int)timerType] = (int)(TimeManager.NormalFrameSpeed * speed);
    }

  public void CloneOffset(FrameTimeData offsetFrameTimeData, int offsetFrame, float offsetTime)
  {
    // Writes into offsetFrameTimeData, not this instance: each timer's offset copy goes to its
    // counterpart, then this instance's frame counters are copied across.
    for (int i = 0; i < m_timerUpdateDatas.Length; ++i)
    {
      m_timerUpdateDatas[i].CloneOffset(offsetFrameTimeData.m_timerUpdateDatas[i], offsetFrame, offsetTime);
    }

    offsetFrameTimeData.m_30FrameCnt = m_30FrameCnt;
    offsetFrameTimeData.m_60FrameCnt = m_60FrameCnt;
  }
  public void OnGUI()
    {
        // Debug overlay, one row every 20 pixels; the first two rows read timer index 0, which is
        // Frame_60.
        GUI.Label(new Rect(0, 300, 200, 20), string.Format("TimeInfo.CurTime:    {0}", m_timerUpdateDatas[0].mTimeData.m_curTime));
        GUI.Label(new Rect(0, 320, 200, 20), string.Format("FrameInfo60.CurTime: {0}", m_timerUpdateDatas[0].m60FrameData.m_curFrameInfo.m_curTime));
        GUI.Label(new Rect(0, 340, 200, 20), string.Format("LogicTime: {0}", m_logicTime));
        GUI.Label(new Rect(0, 360, 200, 20), string.Format("RealPlayTime: {0}", m_realPlayTime));

        GUI.Label(new Rect(0, 400, 200, 20), string.Format("FriendCurFrame: {0}", m_friendCurFrame));
        GUI.Label(new Rect(0, 420, 200, 20), string.Format("DpAimFrameRate: {0}", m_dpAimFrameRate));
        GUI.Label(new Rect(0, 440, 200, 20), string.Format("FriendSyncFrame: {0}", m_friendSyncFrame));
        GUI.Label(new Rect(0, 460, 200, 20), string.Format("FriendSyncSysTime: {0}", m_friendSyncSysTime));
        GUI.Label(new Rect(0, 480, 200, 20), string.Format("FriendSyncFrameRate: {0}", m_friendSyncFrameRate));
        GUI.Label(new Rect(0, 500, 200, 20), string.Format("PhysicalFrame: {0}", PhysicFrameCnt));
    }
}
