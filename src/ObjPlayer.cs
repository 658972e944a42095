/*
 * Root of one player's saved state, grouping sign-in, bag, achievements, levels, boss levels,
 * hearts, handbook, lucky draw and newbie guide progress. The constructor creates every part, so a
 * new player has no null sub-object. Several members forward to these parts: CanSign reads
 * Sign.CanSignToday, and UpdateItem logs and then calls Bag.UpdateItem.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ObjPlayer : ObjBase
{
    public int m_modelID;
    public int EnterTime;
    public int LastEnterTime;
    public int LastGiftAdTime;

    public ObjSign Sign;
    public ObjBag Bag;
    public List<ObjAchievement> Achievements;
    public ObjLevels Levels;
    public ObjHeart Heart;
    public ObjHandBook HandBook;//图鉴
    public ObjLuckyDraw LuckyDraw;
    public List<int> NewbieGuides; //用于新手引导
    public ObjBossLevels BossLevels;
    public bool CanSign
    {
        get
        {
            return Sign.CanSignToday;
        }
    }

    public string PlayerName = "";

    public ObjPlayer()
    {
        EnterTime = 0;
        LastEnterTime = 0;
        m_modelID = 0;
        LastGiftAdTime = 0;
        Bag = new ObjBag();
        Sign = new ObjSign();
        Achievements = new List<ObjAchievement>();
        Levels = new ObjLevels();
        Heart = new ObjHeart();
        HandBook = new ObjHandBook();
        LuckyDraw = new ObjLuckyDraw();
        NewbieGuides = new List<int>();
        BossLevels = new ObjBossLevels();
    }
    /// <summary>
    /// 用于新手引导
    /// </summary>
    /// <param name="guideID"></param>
    public void UpdateNewbieGuide(int guideID)
    {
        // Stores each guide ID once, after which IsNeedShowNewbiedGuide returns false for it.
        if (!NewbieGuides.Contains(guideID))
        {
            NewbieGuides.Add(guideID);
        }
    }

    public bool IsNeedShowNewbiedGuide(int guideID)
    {
        var needShow = !NewbieGuides.Contains(guideID);
        return needShow;
    }


    //------------------------------背包系统---------------------
    public bool HasAchievementFinished()
    {
        // True when any achievement is Finished but not yet Received.
        foreach (var item in Achievements)
        {
            if (item.isFinished())
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateItem(int itemID, int count = 0, int type = 0)
    {
        Debugger.Log("[mira] Update Item {0}  Count {1}", itemID, count);
        Bag.UpdateItem(itemID, count, type);
    }

    public ObjItem FindItem(int itemID)
    {
        return Bag.FindItem(itemID);
    }

    public void UpdateWatchGiftAdTime()
    {
        // Stored in seconds from Formula.CurrentTimeStamp, so it compares directly with other
        // timestamps from that method.
        LastGiftAdTime = Formula.Instance.CurrentTimeStamp();
    }
}
