/*
 * Stores saved progress for normal levels as a list of records keyed by LevelID, each holding its
 * latest and best score and stars. LevelUnlock and LevelPassed both create a missing record before
 * changing it, so a level can be passed without an earlier unlock, while FindLevelRecord returns
 * null for an ID never touched. Records move from Lock to Unlock to Paseed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ObjLevelRecord
{
    public int LevelID { get; set; }
    public int Score { get; set; }
    public float UsedTime { get; set; }
    public LevelState LevelState { get; set; }
    public bool IsNewLevel { get; set; }
    public int Stars { get; set; }
    public int BestStars { get; set; }
    public int BestScore { get; set; }

    public ObjLevelRecord()
    {
        LevelID = 0;
        Score = 0;
        UsedTime = 0;
        Stars = 0;
        BestScore = 0;
        BestStars = 0;
        LevelState = LevelState.Lock;
        IsNewLevel = false;
    }
    /// <summary>
    /// Updates the score.
    /// </summary>
    /// <param name="score">Score.</param>
    public void UpdateScore(int score)
    {
        // Score holds the latest result and BestScore the highest, so scores of 800 then 500 leave
        // 500 and 800.
        Score = score;
        BestScore = Math.Max(Score, BestScore);
    }

    public void UpdateStar(int star)
    {
        Stars = star;
        BestStars = Math.Max(star, BestStars);
    }
}
[System.Serializable]
public class ObjLevels
{
    public List<ObjLevelRecord> Levels { get; set; }
    public int SelectLevel { get; set; }

    public ObjLevels()
    {
        Levels = new List<ObjLevelRecord>();
        SelectLevel = 0;
    }

    public int GetAllGreenEnergy()
    {
        int addStar = 0;
        // Sums each level's latest Stars, not BestStars, so replaying a level with fewer stars
        // lowers the total.
        foreach (var item in Levels)
        {
            addStar += item.Stars;
        }
        return addStar;
    }

    public void LevelUnlock(int levelID)
    {
        var level = FindLevelRecord(levelID);
        if (level == null)
        {
            level = CreateLevelObj(levelID);
        }
        // A level that is already unlocked or passed keeps its state and its IsNewLevel flag.
        if (level.LevelState == LevelState.Lock)
        {
            level.LevelState = LevelState.Unlock;
            level.IsNewLevel = true;
            Debugger.Log("[mira] 解锁关卡 {0}", level.LevelID);
        }
    }

    public ObjLevelRecord LevelPassed(int levelID, int score, int star)
    {
        var level = FindLevelRecord(levelID);
        if (level == null)
        {
            level = CreateLevelObj(levelID);
        }
        level.UpdateScore(score);
        level.UpdateStar(star);
        // A pass sets Paseed from any state, including Lock, and leaves IsNewLevel unchanged.
        level.LevelState = LevelState.Paseed;
        return level;
    }


    public ObjLevelRecord FindLevelRecord(int levelID)
    {
        var level = Levels.Find(x => x.LevelID == levelID);
        return level;
    }

    private ObjLevelRecord CreateLevelObj(int levelID)
    {
        var level = new ObjLevelRecord();
        level.LevelID = levelID;
        Levels.Add(level);
        return level;
    }
}
