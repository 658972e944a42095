/*
 * Game system for the login state. Entering the state loads the Login scene on its own plus eight
 * additive UI scenes, and listens for scene loads. Each loaded scene's UI component is looked up
 * by scene name, and once the five components login needs are all found, GameLogin starts with the
 * LoginBase and PayBase singletons. Every SysUpdate then passes Time.time to GameLogin, and
 * leaving the state drops the scene-load listener.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LoginSys : GameSystem
{
    //-----------------Field----------------------------//
    const string m_uiLoginPath = "Login";
    const string m_uiLoginAccountPath = "LoginAccount";
    const string m_uiLoginNoticePath = "LoginNotice";
    const string m_uiLoginRegisterPath = "LoginRegister";
    const string m_uiServerPath = "ServerSelect";
    const string m_uiLoginDaldanexPath = "LoginDaldanex";
    const string m_uiLoginSDKNoUIPath = "LoginSDKNoUI";
    const string m_uiLoginBindPath = "LoginBind";
    const string m_uiNetPath = "Net";

    UILogin m_uiLogin;
    UIAccount m_uiAccount;
    UILoginNotice m_uiLoginNotice;
    UIRegister m_uiRegister;
    UIServerList m_uiServerList;
    UILoginDaldanex m_uiLoginDaldanex;
    UILoginSDKNoUI m_uiLoginSDKNoUI;
    UILoginBind m_uiLoginBind;

    //-----------------Method---------------------------//

    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[]
        {
        };
    }

    #region UI加载
    /// <summary>
    /// Single mode replaces the current scenes first; the listener added here is removed in
    /// UnLoadScene, so it only lives between SysEnter and SysLeave.
    /// </summary>
    void LoadScene()
    {
        List<string> additiveUISceneList = new List<string>();
        additiveUISceneList.Add(m_uiNetPath);
        additiveUISceneList.Add(m_uiLoginAccountPath);
        additiveUISceneList.Add(m_uiLoginNoticePath);
        additiveUISceneList.Add(m_uiLoginRegisterPath);
        additiveUISceneList.Add(m_uiServerPath);
        additiveUISceneList.Add(m_uiLoginDaldanexPath);
        additiveUISceneList.Add(m_uiLoginSDKNoUIPath);
        additiveUISceneList.Add(m_uiLoginBindPath);

        Singleton<SceneController>.Instance.LoadLevel(m_uiLoginPath, LoadSceneMode.Single, additiveUISceneList);

        SceneManager.sceneLoaded += OnUILoaded;
    }

    void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }

    void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        // FindObjectOfType searches every loaded scene, so each component is looked up when its
        // own scene reports being loaded.
        if (scene.name == m_uiLoginPath)
            m_uiLogin = GameObject.FindObjectOfType<UILogin>();

        if (scene.name == m_uiLoginAccountPath)
            m_uiAccount = GameObject.FindObjectOfType<UIAccount>();

        if (scene.name == m_uiLoginNoticePath)
            m_uiLoginNotice = GameObject.FindObjectOfType<UILoginNotice>();

        if (scene.name == m_uiLoginRegisterPath)
            m_uiRegister = GameObject.FindObjectOfType<UIRegister>();

        if (scene.name == m_uiServerPath)
            m_uiServerList = GameObject.FindObjectOfType<UIServerList>();

        if (scene.name == m_uiLoginDaldanexPath)
            m_uiLoginDaldanex = GameObject.FindObjectOfType<UILoginDaldanex>();


        if (scene.name == m_uiLoginSDKNoUIPath)
            m_uiLoginSDKNoUI = GameObject.FindObjectOfType<UILoginSDKNoUI>();

        if (scene.name == m_uiLoginBindPath)
            m_uiLoginBind = GameObject.FindObjectOfType<UILoginBind>();

        // A missing or destroyed Unity object tests false; the account, notice and register UIs
        // are not required for the start.
        if (m_uiLogin && m_uiServerList && m_uiLoginDaldanex && m_uiLoginSDKNoUI && m_uiLoginBind)
            StartLogin();
    }

    void StartLogin()
    {
        Singleton<GameLogin>.Instance.Start(Singleton<LoginBase>.Instance, Singleton<PayBase>.Instance);
    }

    void UpdateLogin()
    {
        float time = Time.time;
        Singleton<GameLogin>.Instance.OnUpdate(time);
    }

    #endregion

    #region 系统函数
    // 系统初始数据置空
    public override void SysInitial()
    {
        base.SysInitial();

        SysNeedReady = false;
    }

    // 系统清除数据
    public override void SysFinalize()
    {
        base.SysFinalize();
    }

    // 进入一个状态时(状态改变后，此时就属于进入该状态调用的函数了)，会等到所有系统都进入了改状态，然后才执行该系统的SysReadyCo协程
    public override IEnumerator SysReadyCo()
    {
        yield return null;
    }

    // 系统进入一个状态时
    public override bool SysEnter()
    {
        LoadScene();

        UnitySingleton<AudioManager>.Instance.PlayBGM("music_battle");
        return base.SysEnter();
    }

    public override IEnumerator SysEnterCo()
    {
        yield break;
    }

    // 系统离开一个状态
    public override void SysLeave()
    {
        base.SysLeave();

        UnLoadScene();
    }

    // 最后一个系统离开当前状态
    public override void SysLastLeave()
    {
        base.SysLastLeave();
    }

    // 系统核心更新，SYSTEM最关键的部分了
    public override void SysUpdate()
    {
        base.SysUpdate();

        // GameLogin is driven by Unity's Time.time, not by the TimeManager clock.
        UpdateLogin();
    }

    // 当 System.SysReadyCo() 协程完成后，即这个状态的系统全部都准备好了
    public override void OnStateChangeFinish()
    {
        base.OnStateChangeFinish();
    }
    #endregion

}
