/*
 * Tracks the player's daily lucky draws: a count that starts at 5, the timestamp of the last draw,
 * and a LuckyPoint value. UpdateLuckyDraw spends one draw and saves. CheckCanDraw decides whether
 * a draw is allowed and refills the count once a new day has begun.
 */
using UnityEngine;
using System;

public class ObjLuckyDraw
{
    private const int DAILY_COUNT = 5;
    public int LuckyDrawCount { get; set; }
    public int LastLuckyDrawTime { get; set; }
    public int LuckyPoint { get; set; }

    public ObjLuckyDraw()
    {
        LuckyDrawCount = DAILY_COUNT;
        LastLuckyDrawTime = 0;
    }

    public void UpdateLuckyDraw()
    {
        LuckyDrawCount--;
        LastLuckyDrawTime = Formula.Instance.CurrentTimeStamp();
        GameSaver.Instance.Save();
    }

    /// <summary>
    /// Draws are only refilled lazily here, once some are used and the local date has changed
    /// since the last draw.
    /// </summary>
    public bool CheckCanDraw()
    {
        var canDraw = LuckyDrawCount > 0;
        // With the count at 5 or more, no date check is needed and a draw is allowed.
        if (LuckyDrawCount < DAILY_COUNT)
        {
            int curTimeStamp = Formula.Instance.CurrentTimeStamp();
            int lastTimeStamp = LastLuckyDrawTime;
            DateTime zero = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			DateTime lastTime = zero.AddSeconds(LastLuckyDrawTime);
            // Both times are cut to their local date, so the check compares calendar days. A draw
            // at 23:50 and a check at 00:10 the next morning count as different days.
            lastTime = new DateTime(lastTime.Year, lastTime.Month, lastTime.Day);

            DateTime curTime = DateTime.Now; 
            curTime = new DateTime(curTime.Year, curTime.Month, curTime.Day);

			var disTimeSpan = curTime - lastTime;
            bool isToday = disTimeSpan.Days < 1;
            //是同一天
            if (isToday)
            {
                return canDraw;
            }
            else 
            {
                LuckyDrawCount = DAILY_COUNT;
                GameSaver.Instance.Save();
                return true;
            }
        }
        return true;
    }
}
