/*
 * Base class for game systems, plus static, lazily cached accessors to each system. On first use
 * each accessor asks GameRoot for the system and keeps it in a static field shared by all
 * subclasses; a null result is not cached and is looked up again next time. Subclasses supply an
 * event map, which SysInitial registers and SysFinalize removes, and override the enter, leave and
 * update hooks. The underscore methods wrap those hooks and keep SysEntering, SysEnabled,
 * ReadyFinish and EnableInState in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameSystem : MonoBehaviour
{

    #region to be generated

    static EventManager m_eventMgr = null;
    static NetSys m_netSys = null;
    static LoginSys m_loginSys = null;
    static TimeManager m_timeSys = null;
    static InitialGameSys m_initSys = null;
    static PaySys m_paySys = null;
    static PayStandAloneSys m_payStandAloneSys = null;
    static SettingSys m_settingSys = null;
    static MainHomeSys m_mainHomeSys = null;
    static BagSys m_bagSys = null;
    static ShopSys m_shopSys = null;
    static SignSys m_signSys = null;
    static AchievementSys m_achievementSys = null;
    static LevelSys m_levelSys = null;
    static BattleSys m_battleSys = null;
    static BossLevelSys m_bossLevelSys = null;

    /// <summary>
    /// Constrained to GameSystem, so only subclasses can be fetched through the accessors below.
    /// </summary>
    static T _GetGameSystem<T>() where T : GameSystem
    {
        return GameRoot.GetGameSystem<T>();
    }

    public static EventManager EventMgr
    {
        get { return m_eventMgr ?? (m_eventMgr = _GetGameSystem<EventManager>()); }
    }

    public static NetSys NetSys
    {
        get { return m_netSys ?? (m_netSys = _GetGameSystem<NetSys>()); }
    }


    public static LoginSys LoginSys
    {
        get { return m_loginSys ?? (m_loginSys = _GetGameSystem<LoginSys>()); }
    }

    public static TimeManager TimeSys
    {
        get { return m_timeSys ?? (m_timeSys = _GetGameSystem<TimeManager>()); }
    }

    public static InitialGameSys InitSys
    {
        get { return m_initSys ?? (m_initSys = _GetGameSystem<InitialGameSys>()); }
    }

    public static PaySys PaySys
    {
        get { return m_paySys ?? (m_paySys = _GetGameSystem<PaySys>()); }
    }

    public static PayStandAloneSys PayStandAloneSys
    {
        get { return m_payStandAloneSys ?? (m_payStandAloneSys = _GetGameSystem<PayStandAloneSys>()); }
    }

    public static SettingSys SettingSys
    {
        get { return m_settingSys ?? (m_settingSys = _GetGameSystem<SettingSys>()); }
    }


    public static MainHomeSys MainHomeSys
    {
        get { return m_mainHomeSys ?? (m_mainHomeSys = _GetGameSystem<MainHomeSys>()); }
    }

    public static BagSys BagSys
    {
        get { return m_bagSys ?? (m_bagSys = _GetGameSystem<BagSys>()); }
    }

    public static ShopSys ShopSys
    {
        get { return m_shopSys ?? (m_shopSys = _GetGameSystem<ShopSys>()); }
    }

    public static SignSys SignSys
    {
        get { return m_signSys ?? (m_signSys = _GetGameSystem<SignSys>()); }
    }

    public static AchievementSys AchievementSys
    {
        get { return m_achievementSys ?? (m_achievementSys = _GetGameSystem<AchievementSys>()); }
    }


    public static LevelSys LevelSys
    {
        get { return m_levelSys ?? (m_levelSys = _GetGameSystem<LevelSys>()); }
    }

    public static BattleSys BattleSys
    {
        get { return m_battleSys ?? (m_battleSys = _GetGameSystem<BattleSys>()); }
    }

    public static BossLevelSys BossLevelSys
    {
        get { return m_bossLevelSys ?? (m_bossLevelSys = _GetGameSystem<BossLevelSys>()); }
    }
    #endregion

    string m_name = null;
    public string Name
    {
        get {
            // Cached after the first read; it uses the runtime type name, so a subclass reports
            // its own class name, such as LevelSys.
            if (m_name == null)
                m_name = GetType().Name;
            return m_name;
        }
    }

    EGameStateType m_enableInState = EGameStateType.None;
    public EGameStateType EnableInState
    {
        get { return m_enableInState; }
        set { m_enableInState = value; }
    }


    /// <summary>
    /// The default is an empty map, so a system that does not override it registers and removes no
    /// listeners.
    /// </summary>
    virtual protected SysEventData[] GetEventMap()
    {
        return new SysEventData[]{};
    }

    public virtual void SysInitial()
    {
        // The owning gameObject is passed with each registration, while SysFinalize detaches with
        // only the key and handler.
        SysEventData[] eventMap = GetEventMap();
        for (int i = 0; i < eventMap.Length;i++ )
            EventMgr.AddListener(eventMap[i].m_key, eventMap[i].m_handle, gameObject);
    }

    public virtual void SysFinalize()
    {
        // Skips removal when the event manager lookup yields null.
        if(EventMgr == null)
            return;

        SysEventData[] eventMap = GetEventMap();
        for (int i = 0; i < eventMap.Length; i++)
            EventMgr.DetachListener(eventMap[i].m_key, eventMap[i].m_handle);        
    }

    /// <summary>
    /// The base class never sets this, so it stays false unless a subclass sets it.
    /// </summary>
    public bool SysNeedReady
    {
        get;
        protected set;
    }

    public virtual IEnumerator SysReadyCo()
    {
        yield break;
    }

    protected bool ReadyFinish
    {
        get;
        set;
    }

    public bool SysEnabled
    {
        get;
        protected set;
    }

    public bool SysEntering
    {
        get;
        protected set;
    }


    /// <summary>
    /// SysEntering is set before SysEnter runs, so the hook can see it; the base SysEnter returns
    /// false.
    /// </summary>
    public bool _SysEnter()
    {
        SysEntering = true;
        return SysEnter();
    }

    public virtual bool SysEnter()
    {
        return false;
    }

    public virtual IEnumerator SysEnterCo()
    {
        yield break;
    }


    /// <summary>
    /// Ends an enter: marks the system enabled and clears the entering and ready flags.
    /// </summary>
    public void _EnterFinish()
    {
        SysEnabled = true;
        SysEntering = false;
        ReadyFinish = false;
    }

    public void _SysLeave()
    {
        SysEnabled = false;
        // The state the system was enabled in is reset before the SysLeave hook runs.
        EnableInState = EGameStateType.None;
        SysLeave();
    }

    public virtual void SysLeave()
    {
    }

    public virtual void SysLastLeave()
    {

    }

    public virtual void SysUpdate()
    {
    }

    public virtual void OnStateChangeFinish()
    {

    }
}
