/*
 * Wraps one ad provider behind a callback API and limits interstitial ads with a per-scene request
 * counter. Init must run before ShowInterstitialAd, which reads the counters that Init builds;
 * Init also subscribes to the ad events and creates the provider. ShowAD stores one pending
 * callback and asks the provider to show an ad. When the provider later raises a reward event,
 * OnAdFinished takes that callback, clears it and calls it with true; a failed or skipped event
 * makes OnAdFailed call it with false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class Advertising : UnitySingleton<Advertising>
{
    /// <summary>
    /// Every third request per scene shows an ad: requests 1 and 2 are skipped, request 3 shows
    /// one, and so do requests 6, 9 and so on.
    /// </summary>
    private const int INTERSTITIAL_INTERVAL = 3;
    private ADInterface m_adInstance;
    Dictionary<AdScene, int> m_interstitalAdCount;
    /// <summary>
    /// Only one pending callback is held, so a second ShowAD before the first ad ends replaces it
    /// and the first callback is never called.
    /// </summary>
    Action<bool> m_onAdFinished;

    void AddEventListener()
    {
        GameSystem.EventMgr.AddListener(EVENT.EVENT_AD_REWARD, OnAdFinished);
        GameSystem.EventMgr.AddListener(EVENT.EVENT_AD_FAILED, OnAdFailed);
        GameSystem.EventMgr.AddListener(EVENT.EVENT_AD_SKIPPED, OnAdFailed);
    }

    void OnDestroy()
    {
        GameSystem.EventMgr.DetachListener(EVENT.EVENT_AD_REWARD, OnAdFinished);
        GameSystem.EventMgr.DetachListener(EVENT.EVENT_AD_FAILED, OnAdFailed);
        GameSystem.EventMgr.DetachListener(EVENT.EVENT_AD_SKIPPED, OnAdFailed);
    }

    bool OnAdFailed(IEvent evt)
    {
        Debugger.Log("[tomo] Ad Failed!!!");
        Action<bool> onAdFinished = m_onAdFinished;
        // Cleared before the call, so a later ad event cannot call the same callback again and a
        // follow-up ad that the callback shows keeps its own.
        m_onAdFinished = null;
        if (onAdFinished != null)
            onAdFinished(false);
        return false;
    }

    bool OnAdFinished(IEvent evt)
    {
        Debugger.Log("[tomo] Ad Finished!!!");
        Action<bool> onAdFinished = m_onAdFinished;
        m_onAdFinished = null;
        if (onAdFinished != null)
            onAdFinished(true);
        return false;
    }

    void ResetIntersitialAdCount()
    {
		// Only these three scenes are counted; any other scene passed to ShowInterstitialAd never
		// shows an ad, and its callback gets true at once.
		m_interstitalAdCount = new Dictionary<AdScene, int> ();
        m_interstitalAdCount.Add(AdScene.ExitBattle, 0);
        m_interstitalAdCount.Add(AdScene.NextLevel, 0);
        m_interstitalAdCount.Add(AdScene.Restart, 0);
    }

    public void Init()
    {
        ResetIntersitialAdCount();
        AddEventListener();

        m_adInstance = new TGSDKAD();
        if(m_adInstance != null)
            m_adInstance.Init ();
    }

    /// <summary>
    /// 开始播放广告
    /// </summary>
    /// <param name="adScene">播放广告关卡.</param>
    /// <param name="onAdFinished">Ad 播放结束的回调函数.</param>
    /// <param name="reason">Reason广告播放的原因.</param>
    public void ShowAD(AdScene adScene , Action<bool> onAdFinished = null, string reason = "")
    {
        Debugger.Log("[tomo] ShowAd  in Scene {0}  For Reason: {1}", adScene,reason);
        if (m_adInstance != null) {
            m_onAdFinished = onAdFinished;
            m_adInstance.ShowAD (adScene);
        } else if (onAdFinished != null) {
            onAdFinished(true);
        }

        // The analytics begin event is sent on every call, including the no-provider path.
        UnitySingleton<GameDataManager>.Instance.AdBegin (reason);
    }

    /// <summary>
    /// 开始插屏广告
    /// 暂时每三次一个
    /// </summary>
    /// <param name="adScene">插屏广告关卡.</param>
    /// <param name="onAdFinished">插屏广告在点击正常退出下一步的回调函数.</param>
    /// <param name="reason">Reason广告播放的原因.</param>
    public void ShowInterstitialAd(AdScene adScene,Action<bool> onAdFinished = null, string reason = "")
    {
        bool show = false;
        if (m_interstitalAdCount.ContainsKey(adScene)) {
            m_interstitalAdCount [adScene]++;
            if (m_interstitalAdCount [adScene] % INTERSTITIAL_INTERVAL == 0)
                show = true;
            Debugger.LogDebug("[tomo] 场景:{0}  第{1}次请求播放插屏广告 是否需要播放：{2}", adScene, m_interstitalAdCount[adScene], show);
        } else {
            Debugger.LogDebug("[tomo] 场景:{0}  不需要播放插屏广告", adScene);
        }

        if (show)
            ShowAD(adScene,onAdFinished, reason);
        else if (onAdFinished != null)
            onAdFinished (true);
    }
}
