/*
 * Drives the level selection state: entering loads the Level scene in single mode and starts
 * listening to Unity's sceneLoaded, and leaving stops listening. Once the Level scene loads,
 * Level_Show is raised on the shared event manager for the UI to pick up. It maps no events of its
 * own.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class LevelSys : GameSystem
{
    private const string m_uiLevelsPath = "Level";
    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[0] { };
    }
    private void LoadScene()
    {
        Singleton<SceneController>.Instance.LoadLevel(m_uiLevelsPath, LoadSceneMode.Single, new List<string>());
        SceneManager.sceneLoaded += OnUILoaded;
    }
    private void UnLoadScene()
    {
        // Pairs with the subscription made in LoadScene, so a state that has been left ignores
        // later scene loads; removing a handler that is not subscribed does nothing.
        SceneManager.sceneLoaded -= OnUILoaded;
    }
    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        if (scene.name == m_uiLevelsPath)
        {
            EventMgr.TriggerEvent(new GameEvent(EventIDSys.Level_Show));
        }
    }
    public override void SysInitial()
    {
        base.SysInitial();
        // Set after base.SysInitial so this value is the one that remains.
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
