// Stand-in for the Bugly crash-reporting SDK (BuglyInit, BuglyAgent): a crash reporter service is
// not rebuilt. It keeps the app id and hands every engine log to the registered callback, which is
// what the SDK does with the game's log callback.
using UnityEngine;

public class BuglyInit : MonoBehaviour
{
    string m_appId;

    public void CustomInit(string appId)
    {
        m_appId = appId;
        Debug.Log("[Bugly stand-in] initialised for " + appId);
    }
}

public static class BuglyAgent
{
    public delegate void LogCallbackDelegate(string condition, string stackTrace, LogType type);

    static LogCallbackDelegate s_callback;

    /// <summary>The callback receives every log message from then on (one callback at a time).</summary>
    public static void RegisterLogCallback(LogCallbackDelegate handler)
    {
        if (s_callback == null)
            Application.logMessageReceived += Forward;
        s_callback = handler;
    }

    static void Forward(string condition, string stackTrace, LogType type)
    {
        LogCallbackDelegate callback = s_callback;
        if (callback != null)
            callback(condition, stackTrace, type);
    }
}
