/*
 * Drives the achievement screen as a game system. Entering it loads the "Achievement" scene, and
 * once Unity reports that scene loaded it raises ShowAchievement, which UIAchievement maps to its
 * Show. It also listens for AchievementReceive, raised by UIAchievementItem's reward button, and
 * answers by raising AchievementUpdate so the open list refills. The sceneLoaded handler is added
 * in SysEnter and removed in SysLeave, so those two calls must stay paired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 成就系统.
/// </summary>
public class AchievementSys : GameSystem
{
    private const string m_uiAchievementPath = "Achievement";

    protected override SysEventData[] GetEventMap()
    {
        SysEventData[] result = 
        {
            new SysEventData(EGameEvent.AchievementReceive, OnEventAchievementReceive),
        };
        return result;
    }
    
    /// <summary>
    /// Only logs and rebroadcasts. The ACHIEVEMENT_DATA carried by evt is not read here, so this
    /// handler changes no achievement state.
    /// </summary>
    private bool OnEventAchievementReceive(IEvent evt)
    {
        Debugger.Log("[dev] 领取奖励");
        EventMgr.TriggerEvent(new GameEvent(EGameEvent.AchievementUpdate));
        return false;
    }

    
    private void LoadScene()
    {
        Singleton<SceneController>.Instance.LoadLevel(m_uiAchievementPath);
        // The handler stays attached across every scene load until UnLoadScene runs, which is why
        // OnUILoaded filters on the scene name.
        SceneManager.sceneLoaded += OnUILoaded;
    }

    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }

    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        if (scene.name == m_uiAchievementPath)
        {
            EventMgr.TriggerEvent(new GameEvent(EGameEvent.ShowAchievement));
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
