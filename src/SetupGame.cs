/*
 * Bootstraps the app from the first scene. It keeps the "_AppObject" GameObject and the main
 * camera alive across scene loads, then adds a BuglyInit component, initializes it with m_buglyID
 * and registers Debugger.LogCallBack with BuglyAgent. StartWebSocket runs a WebSocket's Connect as
 * a coroutine on this component.
 */
using UnityEngine;

public class SetupGame : MonoBehaviour 
{
    public const string m_gameObjName = "_AppObject";
    private static GameObject m_gameObj;
    public string m_buglyID = "";

    private void Start()
    {
        m_gameObj = GameObject.Find(m_gameObjName);
        if (m_gameObj)
        {
            GameObject.DontDestroyOnLoad(m_gameObj);
            GameObject.DontDestroyOnLoad(Camera.main);
        }
        else
        {
            Debugger.LogError("Game Obj {0} is not exist! Exit this game", m_gameObjName);
            // Returning here skips all of the Bugly setup below when the app object is missing.
            return;
        }

        m_buglyID = "YOUR_BUGLY_APP_ID"; 
        BuglyInit buglyInit = gameObject.AddComponent<BuglyInit>();
        buglyInit.CustomInit(m_buglyID);
        BuglyAgent.RegisterLogCallback(Debugger.LogCallBack);
        Debugger.LogError("[bugly] Android Start Code Game");
    }

    public void StartWebSocket(WebSocket ws)
    {
        StartCoroutine(connect(ws));
    }

    private System.Collections.IEnumerator connect(WebSocket ws)
    {
        yield return ws.Connect();
    }
}
