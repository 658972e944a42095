/*
 * Game system state that opens the standalone payment screen. SysEnter asks SceneController to
 * load the "PayStandAlone" scene in Single mode with "Net" as an extra scene, then subscribes to
 * scene-load events. When the scene named "PayStandAlone" finishes loading, OnUILoaded finds its
 * UIPayStandAlone component. Leaving removes the subscription but does not unload anything.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class PayStandAloneSys : GameSystem
{
    /// <summary>
    /// Used as the scene to load and also compared with Scene.name, so it must match the scene's
    /// name exactly.
    /// </summary>
    private const string m_uiPayStandAlonePath = "PayStandAlone";
    private const string m_uiNetPath = "Net";
    /// <summary>
    /// Stays null until OnUILoaded sees the payment scene load.
    /// </summary>
    private UIPayStandAlone m_uiPayStandAlone = null;

    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[]
        {

        };
    }

    void LoadScene()
    {
        Singleton<SceneController>.Instance.LoadLevel(m_uiPayStandAlonePath, LoadSceneMode.Single, new List<string>()
        {
            m_uiNetPath,
        }, 0, 0);

        SceneManager.sceneLoaded += OnUILoaded;
    }

    void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }
    void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        // Loads of other scenes, such as "Net", are ignored here.
        if (scene.name == m_uiPayStandAlonePath)
        {
            m_uiPayStandAlone = GameObject.FindObjectOfType<UIPayStandAlone>();
        }
    }

    #region GameSys

    public override void SysInitial()
    {
        base.SysInitial();

        // Set after base.SysInitial so that it overrides the base value.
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
        // Ends at once, so entering the state does no coroutine work.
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
    #endregion
}
