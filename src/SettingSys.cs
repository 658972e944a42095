/*
 * Game system for the settings screen. Entering it loads the Setting scene with Net as an
 * additional scene, and once that scene loads it finds the UISetting and raises
 * UI_SYS_SETTING_SHOW. Leaving stops listening for scene loads. It registers no events, clears
 * SysNeedReady after base initialisation, and otherwise defers to the base class.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SettingSys : GameSystem
{
    const string m_uiSettingPath = "Setting";
    const string m_uiNetPath = "Net";

    UISetting m_uiSetting;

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

        sceneCtrl.LoadLevel(m_uiSettingPath, LoadSceneMode.Single, extraScenes, 0, 0);

        // Added on every enter and removed in SysLeave, so handlers do not pile up across visits.
        SceneManager.sceneLoaded += OnUILoaded;
    }

    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }

    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        if (scene.name == m_uiSettingPath)
        {
            m_uiSetting = GameObject.FindObjectOfType<UISetting>();

            // The show event is raised only when a UISetting exists in the loaded scene. UISetting
            // maps UI_SYS_SETTING_SHOW to its Show method, so this is what opens the panel.
            if (m_uiSetting != null)
            {
                GameSystem.EventMgr.TriggerEvent(new GameEvent((int)EVENT_TYPE.UI_SYS_SETTING_SHOW));
            }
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
