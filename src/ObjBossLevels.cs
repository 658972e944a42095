/*
 * Tracks saved boss level progress as a list of records keyed by LevelID. Unlocking and passing
 * both create a missing record first, so callers may pass any ID, while FindBossLevelRecord
 * returns null for an ID never touched. Records move from Lock to Unlock to Paseed, and each pass
 * keeps the highest score seen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ObjBossLevelRecord
{
    public int LevelID { get; set; }
    public int Score { get; set; }
    public float UsedTime { get; set; }
    public LevelState LevelState { get; set; }
    public int BestScore { get; set; }
    public bool IsNewLevel { get; set; }

    public ObjBossLevelRecord()
    {
        LevelID = 0;
        Score = 0;
        UsedTime = 0;
        LevelState = LevelState.Lock;
        IsNewLevel = false;
    }

    public void UpdateScore(int score)
    {
        Score = score;
        // Example: scores of 800 then 500 leave Score at 500 and BestScore at 800.
        BestScore = Math.Max(Score, BestScore);
    }
}

[System.Serializable]
public class ObjBossLevels
{
    public List<ObjBossLevelRecord> BossLevels { get; set; }
    public int SelectBossLevel { get; set; }

    public ObjBossLevels()
    {
        BossLevels = new List<ObjBossLevelRecord>();
        SelectBossLevel = 0;
    }

    public void BossLevelUnlock(int levelID)
    {
        var level = FindBossLevelRecord(levelID);
        if (level == null)
        {
            level = CreateBossLevelObj(levelID);
        }
        // Only a locked record changes, so unlocking a level that is already unlocked or passed
        // leaves its state and IsNewLevel as they are.
        if (level.LevelState == LevelState.Lock)
        {
            level.LevelState = LevelState.Unlock;
            level.IsNewLevel = true;
            Debugger.Log("[mira] 解锁Boss关卡 {0}", level.LevelID);
        }
    }

    public ObjBossLevelRecord BossLevelPassed(int levelID, int score)
    {
        var level = FindBossLevelRecord(levelID);
        if (level == null)
        {
            level = CreateBossLevelObj(levelID);
        }
        level.UpdateScore(score);
        // A pass sets Paseed from any state, including Lock, and leaves IsNewLevel unchanged.
        level.LevelState = LevelState.Paseed;
        return level;
    }
    

    public ObjBossLevelRecord FindBossLevelRecord(int levelID)
    {
        var level = BossLevels.Find(x => x.LevelID == levelID);
        return level;
    }

    private ObjBossLevelRecord CreateBossLevelObj(int levelID)
    {
        var level = new ObjBossLevelRecord();
        level.LevelID = levelID;
        BossLevels.Add(level);
        return level;
    }
}
