/*
 * Implements the ad interface over the TGSDK plugin. The constructor maps each ad scene to a
 * provider scene ID. Init sets up the SDK, preloads ads and hooks its callbacks. ShowAD shows an
 * ad only when its scene is mapped and ready. The callbacks turn provider results into reward,
 * failed or skipped game events and report each outcome to analytics.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Together;

public class TGSDKAD : ADInterface
{
    Dictionary<AdScene , string> m_adScenes;

    public TGSDKAD()
    {
        // For any AdScene not added here, ShowAD logs an error and reports a failed ad to
        // analytics.
        m_adScenes = new Dictionary<AdScene, string>();
        m_adScenes.Add(AdScene.Gifts,"YOUR_TGSDK_SCENE_ID_GIFTS");
        m_adScenes.Add(AdScene.Revive, "YOUR_TGSDK_SCENE_ID_REVIVE");
        m_adScenes.Add(AdScene.FillHearts,"YOUR_TGSDK_SCENE_ID_FILL_HEARTS");
        m_adScenes.Add(AdScene.LuckyDraw, "YOUR_TGSDK_SCENE_ID_LUCKY_DRAW");
        m_adScenes.Add(AdScene.Restart, "YOUR_TGSDK_SCENE_ID_INTERSTITIAL");
        m_adScenes.Add(AdScene.NextLevel, "YOUR_TGSDK_SCENE_ID_INTERSTITIAL");
        m_adScenes.Add(AdScene.ExitBattle, "YOUR_TGSDK_SCENE_ID_EXIT_BATTLE");
    }


    public void Init()
    {
        Together.TGSDK.SetDebugModel(false);
        Together.TGSDK.Initialize ("YOUR_TGSDK_APP_ID");
        // The failure callback is assigned before PreloadAd, so a failure of this first preload is
        // also handled.
        Together.TGSDK.PreloadAdFailedCallback = PreloadAdFailedCallback;
        Together.TGSDK.PreloadAd ();

        Together.TGSDK.AdShowFailedCallback = AdShowFailedCallback;
        Together.TGSDK.AdCloseCallback = AdCloseCallback;
    }
    
    public void ShowAD(AdScene adScene)
    {
        if(m_adScenes.ContainsKey(adScene))
        {
            if( Together.TGSDK.CouldShowAd(m_adScenes[adScene]))
            {
                Together.TGSDK.ShowAd(m_adScenes[adScene]);
                Debugger.LogDebug("[tomo] TGSDK Ad Scene {0} ShowAd!", m_adScenes[adScene]);
                return;
            }
            else
                Debugger.LogError("[tomo] TGSDK Ad Scene {0} is not Ready!",m_adScenes[adScene]);
        }
        else
             Debugger.LogError("[tomo] TGSDK Ad Scene {0} had not SceneID!",adScene);

        // Reached only when no ad was shown, because the scene is unmapped or not ready.
        UnitySingleton<GameDataManager>.Instance.AdFinished("Failed");
    }

    void PreloadAdFailedCallback(string error)
    {
        Debugger.LogWarning("[bex] PreloadAdFailedCallback msg {0}",error);
        // Each failed preload starts another preload.
        Together.TGSDK.PreloadAd ();
    }

    void AdShowFailedCallback(string scene, string name, string error)
    {
        Debugger.LogWarning("[bex] AdShowFailedCallback scene {0}, name {1}, msg {2}", scene, name, error);
        GameSystem.EventMgr.TriggerEvent(new GameEvent(EVENT.EVENT_AD_FAILED));
        UnitySingleton<GameDataManager>.Instance.AdFinished("Failed");
    }

    void AdCloseCallback(string scene, string name, bool award)
    {
        // award true raises EVENT_AD_REWARD, which Advertising turns into a true callback; false
        // raises EVENT_AD_SKIPPED, which Advertising treats as a failure.
        if (award) {
            GameSystem.EventMgr.TriggerEvent(new GameEvent(EVENT.EVENT_AD_REWARD));
            UnitySingleton<GameDataManager>.Instance.AdFinished("Finished");
        }
        else {
            GameSystem.EventMgr.TriggerEvent(new GameEvent(EVENT.EVENT_AD_SKIPPED));
            UnitySingleton<GameDataManager>.Instance.AdFinished("Skipped");
        }
    }
}
