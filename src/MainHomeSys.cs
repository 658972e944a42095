/*
 * Runs the main home state and brokers the gift ad. Entering loads the MainHome scene and
 * subscribes to sceneLoaded; when that scene loads, the UIMainHome in it is looked up and
 * MainHome_ShowMainHomeUI is raised, and leaving unsubscribes. It also maps GiftAD_ShowGift,
 * raised by the gift button, to showing a gifts ad; a finished ad updates the player's watch time,
 * saves, and raises GiftAD_GiftHide so the button restarts its cooldown.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 主界面系统
/// </summary>
public class MainHomeSys : GameSystem
{
    private const string m_uiMainHomePath = "MainHome";
    private UIMainHome m_uiMainHome;
    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventIDSys.GiftAD_ShowGift, OnEventShowGift),
        };
    }
    private bool OnEventShowGift(IEvent evt)
    {
        // The outcome arrives later in OnGiftAdFinished, with whether the ad was watched to the
        // end.
        UnitySingleton<Advertising>.Instance.ShowAD(AdScene.Gifts, OnGiftAdFinished, "礼包");
        return false;
    }
    private void OnGiftAdFinished(bool adFinished)
    {
        // Only an ad watched to its end starts the next cooldown; a skipped or failed one changes nothing.
        if (adFinished)
        {
            Singleton<GamePlayer>.Instance.Obj.UpdateWatchGiftAdTime();
            // Saving after the timestamp update persists the new time before the button reads
            // LastGiftAdTime in response to GiftAD_GiftHide.
            Singleton<GameSaver>.Instance.Save();
            EventMgr.TriggerEvent(new GameEvent(EventIDSys.GiftAD_GiftHide));
        }
    }
    private void LoadScene()
    {
        Singleton<SceneController>.Instance.LoadLevel(m_uiMainHomePath, LoadSceneMode.Single, new List<string>());
        SceneManager.sceneLoaded += OnUILoaded;
    }
    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }
    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        if (scene.name == m_uiMainHomePath)
        {
            // FindObjectOfType returns null when the loaded scene has no active UIMainHome, and
            // the check below then skips the show event.
            m_uiMainHome = UnityEngine.Object.FindObjectOfType<UIMainHome>();
        }
        // Only the MainHome scene's own load raises the show event; another scene loaded while this
        // system is active does not.
        if (scene.name == m_uiMainHomePath && m_uiMainHome)
        {
            EventMgr.TriggerEvent(new GameEvent(EventIDSys.MainHome_ShowMainHomeUI));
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
