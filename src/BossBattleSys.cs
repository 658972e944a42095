/*
 * Starts a boss level in the same "GameRun" scene that BattleSys uses. SysEnter takes the player's
 * selected boss level ID, looks it up in DICT_BOSS_LEVEL and builds LinkGameLevelData from the
 * boss row, which fixes the game type to Boss. Once the scene is loaded, OnUILoaded raises
 * BossBattlePrepareStart with that data. The sceneLoaded handler is attached in SysEnter and
 * detached in SysLeave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// BOSS战斗系统.
/// </summary>
public class BossBattleSys : GameSystem
{
    private const string m_uiBossBattle = "GameRun";
    private LinkGameLevelData m_levelData;

    protected override SysEventData[] GetEventMap()
    {
        SysEventData[] result = 
        {
        };
        return result;
    }

    private void LoadScene()
    {
        Singleton<SceneController>.Instance.LoadLevel(m_uiBossBattle);
        SceneManager.sceneLoaded += OnUILoaded;
    }

    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }

    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        // The name is "GameRun", so this test passes for any load of that scene while the handler
        // is attached, not just the load started by LoadScene.
        if (scene.name == m_uiBossBattle)
        {
            EventMgr.TriggerEvent(new GameEvent(EGameEvent.BossBattlePrepareStart, m_levelData));
        }
    }

    public override void SysInitial()
    {
        base.SysInitial();
        SysNeedReady = false;
    }

    public override void SysFinalize()
    {
        base.SysFinalize();
    }

    public override IEnumerator SysReadyCo()
    {
        yield return null;
    }

    public override bool SysEnter()
    {
        // Cleared before the lookup so that a missing boss row leaves the event carrying null
        // rather than the last boss level.
        m_levelData = null;
        int levelID = Singleton<GamePlayer>.Instance.Obj.BossLevels.SelectBossLevel;
        BOSS_LEVEL_DATA levelData = null;
        if (DICT_BOSS_LEVEL.Para.TryGetValue(levelID, out levelData))
        {
            m_levelData = new LinkGameLevelData(levelData);
        }
        LoadScene();
        return base.SysEnter();
    }

    public override IEnumerator SysEnterCo()
    {
        yield break;
    }

    public override void SysLeave()
    {
        base.SysLeave();
        UnLoadScene();
    }

    public override void SysLastLeave()
    {
        base.SysLastLeave();
    }

    public override void SysUpdate()
    {
        base.SysUpdate();
    }

    public override void OnStateChangeFinish()
    {
        base.OnStateChangeFinish();
    }
}
