/*
 * Runs the boss level as a game system state: entering it loads the BossLevel scene in single mode
 * and subscribes to Unity's sceneLoaded, and leaving it unsubscribes. When a scene named BossLevel
 * finishes loading, the handler raises BossLevel_BossLevelLoaded through the shared event manager.
 * No events are mapped to this system, and the other overrides only defer to the base class.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DaldanexDataLoader;
using UnityEngine.SceneManagement;

/// <summary>
/// BOSS关
/// </summary>
public class BossLevelSys : GameSystem
{
    private const string m_uiBossLevel = "BossLevel";
    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[0] { };
    }
    private void LoadScene()
    {
        Singleton<SceneController>.Instance.LoadLevel(m_uiBossLevel, LoadSceneMode.Single, new List<string>());
        SceneManager.sceneLoaded += OnUILoaded;
    }
    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }
    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        // sceneLoaded fires for every scene load while subscribed, so this name check keeps other
        // loads from raising the event.
        if (scene.name == m_uiBossLevel)
        {
            EventMgr.TriggerEvent(new GameEvent(EventIDSys.BossLevel_BossLevelLoaded));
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

    // override if need pre-load something
    public override IEnumerator SysReadyCo()
    {
        yield return null;
    }

    public override bool SysEnter()
    {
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
