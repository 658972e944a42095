/*
 * Game system for the payment screen. Entering it loads the Pay scene with Net as an additional
 * scene and listens for scene loads to find the UIPay instance, and leaving stops the listening.
 * It registers no events and clears SysNeedReady after base initialisation; the other overrides
 * only defer to the base class.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PaySys : GameSystem
{
    const string m_uiPayPath = "Pay";
    const string m_uiNetPath = "Net";

    UIPay m_uiPay;

    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[] 
        { 
        };
    }

    private void LoadScene()
    {        
        var sceneCtrl = Singleton<SceneController>.Instance;

        var extraScenes = new List<string>();
        extraScenes.Add(m_uiNetPath);

        sceneCtrl.LoadLevel(m_uiPayPath, LoadSceneMode.Single, extraScenes, 0, 0);

        // The handler is added on every enter and removed in SysLeave. Without that pairing,
        // repeated visits would stack duplicate handlers.
        SceneManager.sceneLoaded += OnUILoaded;
    }

    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }

    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        // Loads of other scenes, such as Net, are ignored.
        if (scene.name == m_uiPayPath)
        {
            m_uiPay = GameObject.FindObjectOfType<UIPay>();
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
