// Stand-in for the TGSDK ad network SDK (Together.TGSDK): an ad network is not rebuilt. After
// Initialize, PreloadAd makes an ad ready for every scene; ShowAd plays the ready ad and closes it,
// with the award when the viewer watched it to the end, then preloads the next one. Failures come
// through the callbacks the SDK uses (PreloadAdFailedCallback, AdShowFailedCallback).
using System;

namespace Together
{
    public static class TGSDK
    {
        static bool s_initialized;
        static bool s_adReady;

        public static Action<string> PreloadAdFailedCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;

        /// <summary>Whether the viewer watches an ad to its end (a test may make them skip).</summary>
        public static bool ViewerWatchesToEnd = true;

        static bool s_debugModel;
        static string s_appId;

        public static void SetDebugModel(bool debug)
        {
            s_debugModel = debug;
        }

        public static void Initialize(string appId)
        {
            s_appId = appId;
            s_initialized = true;
        }

        public static void PreloadAd()
        {
            if (!s_initialized)
            {
                PreloadAdFailedCallback?.Invoke("TGSDK is not initialized");
                return;
            }
            s_adReady = true;
        }

        public static bool CouldShowAd(string sceneId)
        {
            return s_adReady && !string.IsNullOrEmpty(sceneId);
        }

        public static void ShowAd(string sceneId)
        {
            if (!CouldShowAd(sceneId))
            {
                AdShowFailedCallback?.Invoke(sceneId, "", "no ad is ready");
                return;
            }
            s_adReady = false;
            AdCloseCallback?.Invoke(sceneId, "stand-in ad", ViewerWatchesToEnd);
            PreloadAd();
        }
    }
}
