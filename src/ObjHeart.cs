/*
 * Tracks hearts that regenerate up to a cap of 10, one heart per 300 seconds. FirstSpendTime holds
 * the start of the current regeneration tick and is 0 while hearts are full. GetHearts and
 * CheckHeartEnough first run CheckHeart, which turns elapsed whole ticks into hearts through
 * AddHeart, and AddHeart saves the game on every call, even for zero hearts.
 */
using UnityEngine;
using System;

public class ObjHeart
{
    public int m_heart = 10;

    public int FirstSpendTime { get; set; }
    private int m_addHeartCD = 300;
    private int m_maxHeartCount = 10;

    public ObjHeart()
    {
        m_heart = 10;
        FirstSpendTime = 0;
        m_addHeartCD = 300; //5分钟
    }

    public void SpendHeart(int spendHeart)
    {
        var backupHeart = m_heart;
        m_heart -= spendHeart;
        // The tick starts only when hearts drop from full or above to below full. Spending while
        // already below full keeps the running tick.
        if (m_heart < m_maxHeartCount && backupHeart >= m_maxHeartCount)
        {
            FirstSpendTime = Formula.Instance.CurrentTimeStamp();
        }
        int cd = FirstSpendTime + m_addHeartCD - Formula.Instance.CurrentTimeStamp();
        Debugger.LogDebug("[mira] 消耗{0}体力 剩余体力{1}  距离下次恢复体力还剩{2}秒 Cd = {3}", spendHeart, m_heart, cd, m_addHeartCD);
    }

    public int GetHearts()
    {
        CheckHeart();
        return m_heart;
    }

    public bool CheckHeartEnough(int needHeart)
    {
        CheckHeart();
        return m_heart >= needHeart;
    }

    public void AddHeart(int addHeart, bool isAsGift = false)
    {
        m_heart += addHeart;
        if (m_heart >= m_maxHeartCount)
        {
            // Reaching the cap stops regeneration until the next spend from full.
            FirstSpendTime = 0;
        }
        else 
        {
            int curTimeStamp = Formula.Instance.CurrentTimeStamp();
            // A refill moves the tick start forward by the time the added hearts represent. For
            // example, 2 hearts at 300s each move it by 600s, which keeps any leftover partial
            // progress. A gift leaves the running tick as it is.
            FirstSpendTime = FirstSpendTime +  (isAsGift ? 0 : addHeart * m_addHeartCD);
            int cd = m_addHeartCD +FirstSpendTime - curTimeStamp;
            Debugger.LogDebug("[mira] 增加{0}体力 剩余体力{1}  距离下次恢复体力还剩{2}秒", addHeart, m_heart, cd);
        }
        GameSaver.Instance.Save();
       
    }

    void CheckHeart()
    {
        if (FirstSpendTime > 0)
        {
            int curTimeStamp = Formula.Instance.CurrentTimeStamp();
            int disTime = curTimeStamp - FirstSpendTime;
            // Only whole ticks count. Example: with 7 hearts, tick start T and now T+650, addCount
            // is 2, and AddHeart then adds 2 and moves the start to T+600, keeping the 50 extra
            // seconds.
            int addCount = disTime / m_addHeartCD;
            int needAddCount = m_maxHeartCount - m_heart;
            // The count is clamped so regeneration never passes the cap.
            addCount = Math.Min(addCount, needAddCount);
            AddHeart(addCount);
        }
    }
}
