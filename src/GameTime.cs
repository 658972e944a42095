/*
 * Keeps a clock offset from the server so that Now follows server time, and formats countdowns.
 * Each Hello response refreshes the offset from the server time. The TimeLeft overloads end in the
 * TimeSpan version, which shows only the largest unit.
 */
using UnityEngine;
using System;
using csproto;

public class GameTime : GameSystem
{
    /// <summary>
    /// Zero until the first Hello response, so until then Now equals the local clock.
    /// </summary>
    private static TimeSpan delta = default(TimeSpan);

    public static DateTime Now
    {
        get
        {
            return DateTime.Now + delta;
        }
    }

    public static DateTime NewBieStartTime { get; private set; }
    public static DateTime NewBieStartDate { get; private set; }

    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[] {
            new SysEventData(CSProtoExtension.GetProtocolID(typeof(CSResHello)), OnNetResponse_Hello),
            new SysEventData(CSProtoExtension.GetProtocolID(typeof(CSResAccountLogin)), OnNetResponse_AccountLogin),
        };
    }

    private bool OnNetResponse_AccountLogin(IEvent evt)
    {
        NetEvent netEvt = evt as NetEvent;
        CSResAccountLogin res = (netEvt.GetParam1() as CSMsgResponse).Body.AccLogin;

        bool netErr = res.Result != (uint)RESULT.SUCCESS;
        if (netErr)
        {
            return false;
        }

        return false;
    }

    private bool OnNetResponse_Hello(IEvent evt)
    {
        NetEvent netEvt = evt as NetEvent;
        CSResHello res = (netEvt.GetParam1() as CSMsgResponse).Body.Hello;

        RefreshDelta(res.SvrTime);

        return false;
    }

    private void RefreshDelta(uint uServerTime)
    {
        // Server time converted to local time, minus the local clock; adding this to DateTime.Now
        // later gives server time again.
        delta = Singleton<Utility>.Instance.ServerTimeToLocalTime(uServerTime) - DateTime.Now;
    }

    public static string TimeLeft(DayOfWeek targetDay, TimeSpan targetTime)
    {
        var daysLeft = 0;
        // Counts the days to the next targetDay at targetTime; on the target day itself, a time
        // already passed wraps to the next week. Example: Friday to Monday is 1 - 5 + 7 = 3 days,
        // and Monday 10:00 aiming at Monday 09:00 gives 7.
        if (Now.DayOfWeek <= targetDay && !(Now.DayOfWeek == targetDay && Now.TimeOfDay > targetTime))
        {
            daysLeft = ((int)targetDay - (int)Now.DayOfWeek);
        }
        else
        {
            daysLeft = ((int)targetDay - (int)Now.DayOfWeek + 7);
        }
        var nowOnTargetDay = Now.AddDays(daysLeft);
        // Shifting the day-shifted Now by the time-of-day difference lands exactly on targetTime
        // of that day.
        var timeLeftSpan = (targetTime - Now.TimeOfDay);
        DateTime dateTarget = new DateTime((nowOnTargetDay + timeLeftSpan).Ticks);
        TimeSpan deltaTime = dateTarget - Now;

        return TimeLeft(deltaTime);
    }

    public static string TimeLeft2(TimeSpan ts)
    {
        // Days are shown only when at least one whole day remains; hours, minutes and seconds
        // always take two digits each.
        if (ts.Days > 0)
        {
            return string.Format("{0}天{1:D2}:{2:D2}:{3:D2}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
        else
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        }
    }

    public static string TimeLeft(int seconds)
    {
        // Values above 59 are allowed, because TimeSpan carries them into minutes, hours and days.
        var ts = new TimeSpan(0, 0, seconds);
        return TimeLeft(ts);
    }

    public static string TimeLeft(TimeSpan deltaTime)
    {
        string timer = "";
        // Shows only the largest unit, e.g. 1 day 5 hours shows as 1 day; exactly 1 hour shows as
        // 1 hour.
        if (deltaTime.TotalDays >= 1)
        {
            var days = Mathf.FloorToInt((float)deltaTime.TotalDays);
            timer = days.ToString() + "天";
        }
        else if (deltaTime.TotalHours >= 1)
        {
            var hours = Mathf.FloorToInt((float)deltaTime.TotalHours);
            timer = hours.ToString() + "小时";
        }
        else
        {
            // Zero and negative spans also end up here.
            timer = "小于1小时";
        }
        return timer;
    }
}
