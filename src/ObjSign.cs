/*
 * Tracks daily sign-in rewards as an ordered list of records, one per entry of the sign activity
 * table. CanSignToday allows one new record per local calendar day until every table entry has
 * one. UpdateSignRecord adds a record for the first table entry that lacks one. SignedDay counts
 * the records, and LastSignTime reads the time of the newest record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ObjSignRecord : ObjBase
{
    public int ID;
    public int Day;
    public int SignTime;
}
[System.Serializable]
public class ObjSign : ObjBase
{
    public List<ObjSignRecord> SignRecords;
    public int LastSignTime
    {
        get
        {
            // With no records the time is 0, the epoch, so the first sign-in falls on a new day.
            if (SignRecords.Count == 0) return 0;
            return SignRecords[SignRecords.Count - 1].SignTime;
        }
    }

    public int SignedDay
    {
        get
        {
            return SignRecords.Count;
        }
    }

    public ObjSign()
    {
        SignRecords = new List<ObjSignRecord>();
    }

    public bool CanSignToday
    {
        get
        {
            if (SignRecords.Count >= DICT_SIGN_ACTIVITY.Para.Count)
            {
                return false;
            }
            DateTime zero = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            DateTime lastSignTime = zero.AddSeconds(LastSignTime);
            lastSignTime = new DateTime(lastSignTime.Year, lastSignTime.Month, lastSignTime.Day);

            DateTime CurTime = DateTime.Now;
            CurTime = new DateTime(CurTime.Year, CurTime.Month, CurTime.Day);

            var disTimeSpan = CurTime - lastSignTime;
            // A later date is required, so a sign-in at 09:00 blocks the rest of that day and
            // reopens at local midnight.
            bool isNewDay = disTimeSpan.Days > 0;

            return isNewDay;
        }
    }

    public SIGN_ACTIVITY_DATA UpdateSignRecord()
    {
        //检查没有签到的
        foreach (var signData in DICT_SIGN_ACTIVITY.Para.Values)
        {
            // Entries are taken in dictionary enumeration order. This method does not check
            // CanSignToday, and it returns null once every entry is signed.
            if (SignRecords.Find(x => x.ID == signData.ID) == null)
            {
                UpdateSignRecord(signData);
                return signData;
            }
        }
        return null;
    }

    private void UpdateSignRecord(SIGN_ACTIVITY_DATA signData)
    {
        var record = new ObjSignRecord();
        record.ID = signData.ID;
        record.Day = signData.DAY;
        DateTime zero = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        var now = DateTime.Now;
        int timeStamp = Convert.ToInt32((now - zero).TotalSeconds);
        record.SignTime = timeStamp;
        SignRecords.Add(record);
    }
}
