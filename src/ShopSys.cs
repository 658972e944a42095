/*
 * Runs the shop state: entering asks the scene controller to load the Shop scene in single mode,
 * passing Net in its list of scene names, and subscribes to sceneLoaded; leaving unsubscribes.
 * When the Shop scene loads, it looks up the UIShop in it and raises Shop_Show only if one was
 * found, which UIShop maps to its own Show.
 */
using DaldanexDataLoader;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ShopSys : GameSystem
{
    private const string m_uiShopPath = "Shop";
    private const string m_uiNetPath = "Net";
    private UIShop m_uiShop;
    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[0] { };
    }
    private void LoadScene()
    {
        Singleton<SceneController>.Instance.LoadLevel(m_uiShopPath, LoadSceneMode.Single, new List<string>() { m_uiNetPath });
        SceneManager.sceneLoaded += OnUILoaded;
    }
    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }
    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        // Loads of any other scene, such as Net, are ignored here.
        if (scene.name == m_uiShopPath)
        {
            m_uiShop = UnityEngine.Object.FindObjectOfType<UIShop>();
            // Unity's object bool check is false for a null or destroyed object.
            if (m_uiShop)
            {
                EventMgr.TriggerEvent(new GameEvent(EventIDSys.Shop_Show));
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
