/*
 * Tracks game time on three clocks at once: a 60-frame and a 30-frame logical clock, each a
 * FrameUpdateData, plus a time-driven TimeInfo, all held by TimerUpdateData. UpdateFrameUpdateData
 * advances a frame clock by a batch of logical steps, recording each step and keeping the prior
 * current frame as the last one. SetCurTime resynchronises every clock to an absolute time and
 * clears pending steps. The Get methods pick a clock by drive type, and CloneOffset copies all
 * three clocks into another instance, shifted by fixed offsets.
 */
using UnityEngine;

//TimeInfo 时间相关数据
public struct TimeInfo
{
    /// <summary>
    /// 当前帧数
    /// </summary>
	public int m_curFrame;	
	/// <summary>
    /// 当前时间
	/// </summary>
    public float m_curTime;	
	/// <summary>
    /// 两帧间隔时差
    /// </summary>
    public float m_deltaTime;
    
    /** Constructor. 
    @param curFrame 当前帧数.
    @param curTime 当前时间.
    @param deltaTime 时差.
    */
	public TimeInfo(int curFrame, float curTime, float deltaTime)
	{
		m_curFrame = curFrame;
		m_curTime = curTime;
		m_deltaTime = deltaTime;
	}

	/** 两个TimeInfo相加, 生产一个新的时间数据. */
	public static TimeInfo operator + (TimeInfo a, TimeInfo b)
	{
		// a is a by-value copy, so the caller's operands stay unchanged. The result keeps a's
		// delta time instead of adding b's.
		a.m_curTime += b.m_curTime;
		a.m_curFrame += b.m_curFrame;
		return a;
	}
}

/** FrameUpdateData 
逻辑帧更新的数据。通过帧速率和帧差，更新数据。 

m_frameInfoCnt，表示在一次更新中，包含的逻辑帧个数，最多为6帧；以为单机游戏会有过帧情况，过帧就导致逻辑帧差值会很大，所以用6做标志位，方便规定范围去更新。

m_extraTime，将60逻辑帧转成30逻辑帧，多余的时间需要减掉，可以通过该参数继续累加操作。

m_curFrameInfo, m_lastFrameInfo，分别是当前帧和上一帧的数据。通过这两种数据可以实现根驱动操作和每帧的插值计算。
*/
public class FrameUpdateData
{
    /// <summary>
    /// Fixed six slots: curFrameCnt above six would overrun this array.
    /// </summary>
    public FrameInfo[] m_frameInfos = new FrameInfo[6];
    public FrameInfo m_curFrameInfo = new FrameInfo(); //当前逻辑帧帧信息
    public FrameInfo m_lastFrameInfo = new FrameInfo();     //上一次逻辑帧帧信息
    
    public int m_frameInfoCnt;                              //本次更新的时间信息数量
    public float m_extraTime;                               //30hz下不是整数帧， 结合60hz下的m_curTime, m_lastTime才能精确知道在两帧之间的位置
    
    /** 根据当前帧数，帧间隔，时差，更新数据
    @param curFrameCnt 当前帧数
    @param frameSpeed 帧速率
    @param frameDelta 帧差
    @param extraTime 多余时间
    */
    public void UpdateFrameUpdateData(int curFrameCnt, int frameSpeed, int frameDelta, float extraTime)
    {
        // The frame info that was current before this update becomes the last one, so last and
        // current bracket the steps taken here.
        m_lastFrameInfo = m_curFrameInfo;
        FrameInfo lastFrameInfo = m_curFrameInfo;

        m_frameInfoCnt = curFrameCnt;	//本次更新的时间信息数量
        
		// With curFrameCnt zero, no step runs and the current info stays as it was.
		for (int i = 0; i < curFrameCnt; ++i)
        {
			FrameInfo info = lastFrameInfo;

			// Each step adds frameSpeed * frameDelta. For example, with speed 2 and delta 3, three
			// steps add 18 logical frames in total.
			info.m_curLgcFrame += frameSpeed * frameDelta;      //当前逻辑帧帧数 = 当前逻辑帧帧数 + 帧速度 * 帧差
            info.m_curFrame = info.m_curLgcFrame / LogicSystem.LogicFrame;	//当前逻辑帧帧数 = 当前逻辑帧帧数 / 逻辑帧频，whichi 60;
			// The delta depends only on the arguments, so every step in one update gets the same
			// delta, and the current time grows by it once per step.
			info.m_deltaTime = frameSpeed * frameDelta * LogicSystem.LogicFrameDelta / TimeManager.NormalFrameSpeed;	//两帧时差 = 帧速度 * 帧差 * 逻辑帧频时差（1’0f / 60） / 基准帧速
            info.m_curTime += info.m_deltaTime; //当前时间 =　当前时间 + 两帧时差

            m_frameInfos[i] = info;     //保存时间数据
			lastFrameInfo = info;
        }

        // Stored as given. Nothing in this method uses it.
        m_extraTime = extraTime;	//多于时间
		m_curFrameInfo = lastFrameInfo; //保存当前帧信息
    }

    /// <summary>
    /// 强制刷新当前时间，重新设置时间。主要是设置时间同步操作。
    /// </summary>
    /// <param name="time"></param>
    public void SetCurTime(float time)
    {
        // Snaps the time down to a whole multiple of LogicFrameDelta. For example, with a delta of
        // 0.5, time 1.3 gives frame 2 and time 1.0.
        m_curFrameInfo.m_curFrame = Mathf.FloorToInt(time / LogicSystem.LogicFrameDelta);
        m_curFrameInfo.m_curTime = m_curFrameInfo.m_curFrame * LogicSystem.LogicFrameDelta;
        // The inverse of the frame derivation in UpdateFrameUpdateData.
        m_curFrameInfo.m_curLgcFrame = Mathf.FloorToInt(m_curFrameInfo.m_curFrame * LogicSystem.LogicFrame);

        // Last equals current and no steps are pending, so a reader sees no motion until the next
        // update.
        m_lastFrameInfo = m_curFrameInfo;
        m_frameInfoCnt = 0;
        m_extraTime = 0.0f;
    }

	/// <summary>
	/// Writes into the argument, not into this instance. Only frame, time and delta are shifted or
	/// copied; m_curLgcFrame is left untouched.
	/// </summary>
	public void CloneOffset( FrameUpdateData frameUpdateData, int offsetFrame, float offsetTime )
	{
		frameUpdateData.m_curFrameInfo.m_curFrame = m_curFrameInfo.m_curFrame + offsetFrame;
		frameUpdateData.m_curFrameInfo.m_curTime = m_curFrameInfo.m_curTime + offsetTime;
		frameUpdateData.m_curFrameInfo.m_deltaTime = m_curFrameInfo.m_deltaTime;

		frameUpdateData.m_lastFrameInfo.m_curFrame = m_lastFrameInfo.m_curFrame + offsetFrame;
		frameUpdateData.m_lastFrameInfo.m_curTime = m_lastFrameInfo.m_curTime + offsetTime;
		frameUpdateData.m_lastFrameInfo.m_deltaTime = m_lastFrameInfo.m_deltaTime;

		frameUpdateData.m_frameInfoCnt = m_frameInfoCnt;
		// Only the first m_frameInfoCnt slots are written. Slots past that keep the target's old
		// values.
		for(int i = 0; i < m_frameInfoCnt; ++i)
		{
			frameUpdateData.m_frameInfos[i].m_curFrame = m_frameInfos[i].m_curFrame + offsetFrame;
			frameUpdateData.m_frameInfos[i].m_curTime = m_frameInfos[i].m_curTime + offsetTime;
			frameUpdateData.m_frameInfos[i].m_deltaTime = m_frameInfos[i].m_deltaTime;
		}

		frameUpdateData.m_extraTime = m_extraTime;
	}
}

/** TimerUpdateData 
计时器依据帧驱动或者时间驱动对应不同的时间数据。比如30帧数据包含帧和时间，而时间驱动依赖的是TimeInfo数据。
tips:帧驱动：根据逻辑帧速，逻辑帧差更新数据。时间驱动：根据变化的时间更新。

m60FrameData 60帧驱动的时间数据

m30FrameData 30帧驱动的时间数据

mTimeData 基于时间驱动的数据
*/
public class TimerUpdateData
{
    public FrameUpdateData m60FrameData = new FrameUpdateData();
    public FrameUpdateData m30FrameData = new FrameUpdateData();
    public TimeInfo mTimeData = new TimeInfo();

    /// <summary>
    /// 强制更新时间， 时间同步后使用
    /// </summary>
    /// <param name="time"></param>
    public void SetCurTime(float time)
    {
        // The time-driven clock takes the time exactly, while the frame clocks floor it to a frame
        // boundary.
        mTimeData.m_curTime = time;
        mTimeData.m_deltaTime = 0.0f;

        m60FrameData.SetCurTime(time);
        m30FrameData.SetCurTime(time);
    }

    /// <summary>
    /// 根据驱动类型，得到当前时差
    /// </summary>
    /// <param name="driveType"></param>
    /// <returns></returns>
    public float GetDeltaTime(ETimeDriveType driveType)
    {
        // Any drive type other than Frame60 or Frame30 reads the time-driven data.
        if (driveType == ETimeDriveType.Frame60)
        {
            return m60FrameData.m_curFrameInfo.m_deltaTime;
        }
        else if (driveType == ETimeDriveType.Frame30)
        {
            return m30FrameData.m_curFrameInfo.m_deltaTime;
        }
        else
        {
            return mTimeData.m_deltaTime;
        }
    }

    public float GetCurTime(ETimeDriveType driveType)
    {
        if (driveType == ETimeDriveType.Frame60)
        {
            return m60FrameData.m_curFrameInfo.m_curTime;
        }
        else if (driveType == ETimeDriveType.Frame30)
        {
            return m30FrameData.m_curFrameInfo.m_curTime;
        }
        else
        {
            return mTimeData.m_curTime;
        }
    }

    public int GetCurFrame(ETimeDriveType driveType)
    {
        if (driveType == ETimeDriveType.Frame60)
        {
            return m60FrameData.m_curFrameInfo.m_curFrame;
        }
        else if (driveType == ETimeDriveType.Frame30)
        {
            return m30FrameData.m_curFrameInfo.m_curFrame;
        }
        else
        {
            // The time-driven clock exposes no frame count here, so any other drive type throws.
            throw new System.Exception();
        }
    }

    /// <summary>
    /// The argument is the destination and must already hold both frame data objects.
    /// </summary>
    public void CloneOffset(TimerUpdateData offsetTimerUpdate, int offsetFrame, float offsetTime)
    {
		m60FrameData.CloneOffset( offsetTimerUpdate.m60FrameData, offsetFrame, offsetTime );
		m30FrameData.CloneOffset( offsetTimerUpdate.m30FrameData, offsetFrame, offsetTime );
		
		// The time data's frame count is shifted too, even though GetCurFrame never returns it.
		offsetTimerUpdate.mTimeData.m_curFrame = mTimeData.m_curFrame + offsetFrame;
		offsetTimerUpdate.mTimeData.m_curTime = mTimeData.m_curTime + offsetTime;
		offsetTimerUpdate.mTimeData.m_deltaTime = mTimeData.m_deltaTime;
    }
}
