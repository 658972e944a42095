/*
 * Runs the bag screen as a game system. SysEnter loads the "Bag" scene through SceneController,
 * passing "Net" in the extra list, and hooks Unity's sceneLoaded. When the Bag scene arrives,
 * OnUILoaded looks up the UIBag in it and raises ShowBag only if one was found, so the bag view is
 * only filled once its component exists. SysLeave detaches the handler again, and the event map is
 * empty, so this system reacts to no game events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 背包系统.
/// </summary>
public class BagSys : GameSystem
{
    private const string m_uiBagPath = "Bag";
    private const string m_uiNetPath = "Net";
    /// <summary>
    /// Set by OnUILoaded from the freshly loaded scene; it stays null, and ShowBag is skipped, when
    /// the scene holds no UIBag.
    /// </summary>
    private UIBag m_uiBag;

    protected override SysEventData[] GetEventMap()
    {
        SysEventData[] result = 
        {
            
        };
        return result;
    }
    
    private void LoadScene()
    {
        Singleton<SceneController>.Instance.LoadLevel(m_uiBagPath, LoadSceneMode.Single, new List<string>() { m_uiNetPath });
        SceneManager.sceneLoaded += OnUILoaded;
    }
    
    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }

    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        if (scene.name == m_uiBagPath)
        {
            m_uiBag = FindObjectOfType<UIBag>();
            if (m_uiBag)
            {
                EventMgr.TriggerEvent(new GameEvent(EGameEvent.ShowBag));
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
