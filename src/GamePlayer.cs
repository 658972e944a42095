/*
 * Holds the local player's state and applies level progress to it. Obj is created on first access
 * and holds the level, boss-level and heart records; PlayerInfo is the CSGamePlayer given to Init.
 * Passing a level records the result, unlocks the next level and any boss levels whose energy and
 * prerequisite rules now hold, then saves. Entering a boss level, passing one and spending hearts
 * also save.
 */
using UnityEngine;
using csproto;

public class GamePlayer : Singleton<GamePlayer>
{
    private static object _lock = new object();

    private CSGamePlayer m_playerInfo;

    private ObjPlayer m_obj;

    public ObjPlayer Obj
    {
        get
        {
            // Checked again inside the lock so that two threads arriving together create only one
            // ObjPlayer.
            if (m_obj == null)
            {
                lock (_lock)
                {
                    if (m_obj == null)
                        m_obj = new ObjPlayer();
                }
            }
            return m_obj;
        }
        set { m_obj = value; }
    }

    public CSGamePlayer PlayerInfo
    {
        get { return m_playerInfo; }
    }

    public void Init(CSGamePlayer playerInfo)
    {
        Dispose();
        m_playerInfo = playerInfo;
    }

    private void Dispose()
    {
    }

    public void EnterLevel(int levelID)
    {
        // Unlike EnterBossLevel, entering a normal level does not save.
        Obj.Levels.SelectLevel = levelID;
        ObjLevelRecord olr = Obj.Levels.FindLevelRecord(levelID);
        if (olr != null)
        {
            olr.IsNewLevel = false;
        }
    }

    public void LevelPassed(int levelID, int score, int star)
    {
        Obj.Levels.LevelPassed(levelID, score, star);
        UnlockNextLevel(levelID);
        UnlockBossLevel();
        Singleton<GameSaver>.Instance.Save();
    }

    private void UnlockNextLevel(int levelID)
    {
        // Unlocks only the first level, in dictionary order, whose REQUIRE equals the passed ID;
        // any later match stays locked.
        foreach (LEVELS_DATA ld in DICT_LEVELS.Para.Values)
        {
            if (ld.REQUIRE == levelID)
            {
                Obj.Levels.LevelUnlock(ld.ID);
                return;
            }
        }
    }

    public void EnterBossLevel(int levelID)
    {
        Obj.BossLevels.SelectBossLevel = levelID;
        ObjBossLevelRecord olr = Obj.BossLevels.FindBossLevelRecord(levelID);
        if (olr != null)
        {
            olr.IsNewLevel = false;
        }
        Singleton<GameSaver>.Instance.Save();
    }

    public void BossLevelPassed(int levelID, int score)
    {
        Obj.BossLevels.BossLevelPassed(levelID, score);
        UnlockBossLevel();
        Singleton<GameSaver>.Instance.Save();
    }

    private void UnlockBossLevel()
    {
        // Example: with 25 total green energy, a boss level needing 30 is skipped. One needing 20
        // that has no record is unlocked if its REQUIRE is 0 or the boss level it requires is
        // Paseed. Boss levels that already have a record are left alone.
        int AllGreenEnergy = Obj.Levels.GetAllGreenEnergy();
        foreach (BOSS_LEVEL_DATA bld in DICT_BOSS_LEVEL.Para.Values)
        {
            ObjBossLevelRecord oblr = null;

            ObjBossLevelRecord requiredOblr = null;

            if (AllGreenEnergy >= bld.REQUIRE_ENERGY)
            {
                oblr = Obj.BossLevels.FindBossLevelRecord(bld.ID);
                if (oblr == null)
                {
                    if (bld.REQUIRE == 0)
                    {
                        Obj.BossLevels.BossLevelUnlock(bld.ID);
                    }
                    else
                    {
                        requiredOblr = Obj.BossLevels.FindBossLevelRecord(bld.REQUIRE);
                        if (requiredOblr != null && requiredOblr.LevelState == LevelState.Paseed)
                        {
                            Obj.BossLevels.BossLevelUnlock(bld.ID);
                        }
                        
                    }
                    
                }
            }
        }
    }

    public void SpendHeart(int spendHeart)
    {
        Obj.Heart.SpendHeart(spendHeart);
        Singleton<GameSaver>.Instance.Save();
    }
}
