/*
 * Holds shared game math as a singleton: a random lucky-draw reward, the current timestamp in
 * seconds, and simple score arithmetic. Heart, lucky-draw and player code read CurrentTimeStamp
 * through Formula.Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Formula : Singleton<Formula>
{
    #region Lucky Draw
    public LUCKY_DRAW_DATA GetLuckyDrawReward(List<LUCKY_DRAW_DATA> allRewards)
    {
        return Singleton<Formula>.Instance.RandomItemInList<LUCKY_DRAW_DATA>(allRewards);
    }

    /// <summary>
    /// 当前时间戳
    /// </summary>
    /// <returns>The timestamp.</returns>
    public int CurrentTimeStamp()
    {
        // The epoch is converted to local time and compared with local now, so the difference
        // approximates seconds since the Unix epoch, and Convert.ToInt32 rounds it to the nearest
        // second.
        DateTime zero = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        var now = DateTime.Now;
        int timeStamp = Convert.ToInt32((now - zero).TotalSeconds);
        return timeStamp;
    }
    #endregion

    public T RandomItemInList<T>(List<T> list)
    {
        if(list != null && list.Count > 0)
        {
            // With int bounds, Range excludes its maximum, so the index runs from 0 to Count-1. A
            // null or empty list returns default(T).
            int index = UnityEngine.Random.Range(0, list.Count);
            return list[index];
        }
        return default(T);
    }

    public int ComboSocre(int unit, int combo)
    {
        int score = 0;

        score = unit * combo;

        return score;
    }
    public int LightingTrashScore(int unit, int multiple)
    {
        int score = 0;

        score = unit * multiple;

        return score;
    }

    public int OnceMatchScore(int laseScore, int addScore)
    {
        int score = 0;
        score = laseScore + addScore;
        return score;
    }

    public int TimeScore(float time, int multiple)
    {
        int score = 0;
        // The cast applies to time before the multiply, so 12.9 seconds at multiple 10 scores 120,
        // not 129.
        score = (int)time * multiple;
        return score;
    }

    public int WinGameScore(int gameScore, int timeScore)
    {
        int score = 0;
        score = gameScore + timeScore;
        return score;
    }
    
}
