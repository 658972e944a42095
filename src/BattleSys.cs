/*
 * Starts a normal level. SysEnter reads the player's selected level ID, looks it up in
 * DICT_LEVELS, wraps the row in LinkGameLevelData and then loads the "GameRun" scene. When Unity
 * reports that scene loaded, OnUILoaded raises BattlePrepareStart carrying the level data, so the
 * data must be built before LoadScene is called. SysLeave removes the sceneLoaded handler added on
 * entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 战斗系统.
/// </summary>
public class BattleSys : GameSystem
{
    private const string m_uiBattlePath = "GameRun";

    /// <summary>
    /// Holds null when the selected ID has no DICT_LEVELS row, and that null is what
    /// BattlePrepareStart then carries.
    /// </summary>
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
        Singleton<SceneController>.Instance.LoadLevel(m_uiBattlePath);
        SceneManager.sceneLoaded += OnUILoaded;
    }

    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }

    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        if (scene.name == m_uiBattlePath)
        {
            EventMgr.TriggerEvent(new GameEvent(EGameEvent.BattlePrepareStart, m_levelData));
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
        // Cleared first so that, if the lookup fails, the event does not carry an earlier level's
        // data.
        m_levelData = null;
        int levelID = Singleton<GamePlayer>.Instance.Obj.Levels.SelectLevel;
        LEVELS_DATA levelData = null;
        if (DICT_LEVELS.Para.TryGetValue(levelID, out levelData))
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
