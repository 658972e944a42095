/*
 * Acts as the game's first system state: on entry it starts login, restores the saved player
 * record and moves straight on to the MainHome state. SysEnter runs these steps in order: it
 * subscribes to scene loads, starts GameLogin with the LoginBase and PayBase singletons, loads the
 * save, and then switches state. SysLeave removes the scene-load subscription again. It handles no
 * system events of its own, and LoadAccount passes server player data on to GamePlayer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using csproto;

public class InitialGameSys : GameSystem
{
    /// <summary>
    /// An empty map, so this system registers no event handlers.
    /// </summary>
    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[]
        {

        };
    }

    void LoadScene()
    {
        SceneManager.sceneLoaded += OnUILoaded;
    }

    void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }
    /// <summary>
    /// Subscribed and unsubscribed in step with entering and leaving, but it does nothing on a
    /// load.
    /// </summary>
    void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
    }

    /// <summary>
    /// 载入账户信息
    /// </summary>
    /// <param name="playerInfo"></param>
    public void LoadAccount(CSGamePlayer playerInfo)
    {
        Singleton<GamePlayer>.Instance.Init(playerInfo);
    }

    #region GameSys

    public override void SysInitial()
    {
        base.SysInitial();

        // Set after base.SysInitial, so it overrides whatever the base class assigned.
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

        Singleton<GameLogin>.Instance.Start(Singleton<LoginBase>.Instance, Singleton<PayBase>.Instance);

        // The saved record is restored before the switch to MainHome below.
        Singleton<GameSaver>.Instance.Load();

        GameRoot.SwitchToState(EGameStateType.MainHome);

        // The base result is returned only after the state switch has been requested.
        return base.SysEnter();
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
    #endregion
}
