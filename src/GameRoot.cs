/*
 * Builds a fixed tree of game states, each listing the system types it runs, creates one component
 * per system type as child objects, initializes them all and enters Root. State requests go into a
 * queue; Update starts at most one switch a frame, only when no switch is running, and updates
 * every enabled system each frame. A switch finds the path from Root to the target, leaves the
 * entered states past the shared prefix, deepest first, then enters the new ones in phases.
 * m_curStates, m_pendingStates and m_switching carry the state between Update and the switch
 * coroutines. Static access goes through the instance set in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of the game, on the boot object. It creates every system once, enters Root, then
/// carries out the queued state switches one at a time, one frame after they are asked for.
/// </summary>
public class GameRoot : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; SwitchToState dereferences it, so it may only be called after Awake.
    /// </summary>
    private static GameRoot m_instance;
    private static EGameRootCfgType m_configType = EGameRootCfgType.Game;

    private GameState m_rootState;
    private Dictionary<Type, GameSystem> m_systems = new Dictionary<Type, GameSystem>();
    /// <summary>
    /// Creation order, used for SysInitial, SysUpdate and SysFinalize.
    /// </summary>
    private List<GameSystem> m_systemList = new List<GameSystem>();
    /// <summary>
    /// The entered states from Root downward, in the order FindPath returns them.
    /// </summary>
    private List<GameState> m_curStates = new List<GameState>();
    private Queue<EGameStateType> m_pendingStates = new Queue<EGameStateType>();
    /// <summary>
    /// True while a Switch coroutine runs, so Update starts no other switch until it ends.
    /// </summary>
    private bool m_switching = false;

    public static EGameRootCfgType ConfigType
    {
        get { return m_configType; }
        set { m_configType = value; }
    }

    /// <summary>
    /// The lookup uses the exact type, so asking for a base class of a registered system returns
    /// null, as it does before Awake.
    /// </summary>
    public static T GetGameSystem<T>() where T : GameSystem
    {
        GameSystem sys;
        if (m_instance != null && m_instance.m_systems.TryGetValue(typeof(T), out sys))
        {
            return (T)sys;
        }
        return null;
    }

    /// <summary>
    /// Queued: carried out on a later frame, after any switch asked for before it.
    /// </summary>
    public static void SwitchToState(EGameStateType state)
    {
        m_instance.m_pendingStates.Enqueue(state);
    }

    /// <summary>
    /// Two levels: Root holds the systems every state shares, and each child holds one system.
    /// Every path starts at Root, so Root's systems are never left by a switch.
    /// </summary>
    private static GameState CreateStateTree()
    {
        return new GameState(EGameStateType.Root,
            new Type[] { typeof(EventManager), typeof(TimeManager), typeof(GameTime), typeof(NetSys) },
            new GameState[]
            {
                new GameState(EGameStateType.PreInitial, new Type[] { typeof(InitialGameSys) }, null),
                new GameState(EGameStateType.Login, new Type[] { typeof(LoginSys) }, null),
                new GameState(EGameStateType.Pay, new Type[] { typeof(PaySys) }, null),
                new GameState(EGameStateType.PayStandAlone, new Type[] { typeof(PayStandAloneSys) }, null),
                new GameState(EGameStateType.Setting, new Type[] { typeof(SettingSys) }, null),
                new GameState(EGameStateType.MainHome, new Type[] { typeof(MainHomeSys) }, null),
                new GameState(EGameStateType.Bag, new Type[] { typeof(BagSys) }, null),
                new GameState(EGameStateType.Shop, new Type[] { typeof(ShopSys) }, null),
                new GameState(EGameStateType.Sign, new Type[] { typeof(SignSys) }, null),
                new GameState(EGameStateType.Achievement, new Type[] { typeof(AchievementSys) }, null),
                new GameState(EGameStateType.Level, new Type[] { typeof(LevelSys) }, null),
                new GameState(EGameStateType.Battle, new Type[] { typeof(BattleSys) }, null),
                new GameState(EGameStateType.BossLevel, new Type[] { typeof(BossLevelSys) }, null),
                new GameState(EGameStateType.BossBattle, new Type[] { typeof(BossBattleSys) }, null),
            });
    }

    #region Unity
    private void Awake()
    {
        m_instance = this;
        m_rootState = CreateStateTree();
        CreateSystems(m_rootState);
        // Every system is initialized, in creation order, before any state is entered.
        for (int i = 0; i < m_systemList.Count; i++)
        {
            m_systemList[i].SysInitial();
        }

        // Analytics and push start their SDKs in Start, before anything reports to them.
        _ = UnitySingleton<GameDataManager>.Instance;
        _ = UnitySingleton<GamePush>.Instance;

        // Root is entered directly rather than through Switch; PreInitial goes through the queue
        // like any later request.
        StartCoroutine(EnterStates(new List<GameState>() { m_rootState }));
        SwitchToState(EGameStateType.PreInitial);
    }

    private void Update()
    {
        if (!m_switching && m_pendingStates.Count > 0)
        {
            // Only one request is dequeued a frame, so queued requests run in the order they were
            // made.
            StartCoroutine(Switch(m_pendingStates.Dequeue()));
        }
        // Systems keep updating while a switch is in progress, in creation order.
        for (int i = 0; i < m_systemList.Count; i++)
        {
            if (m_systemList[i].SysEnabled)
            {
                m_systemList[i].SysUpdate();
            }
        }
    }

    private void OnDestroy()
    {
        for (int i = 0; i < m_systemList.Count; i++)
        {
            m_systemList[i].SysFinalize();
        }
    }
    #endregion

    /// <summary>
    /// One GameObject under the root for each system, EventManager first.
    /// </summary>
    private void CreateSystems(GameState state)
    {
        foreach (Type type in state.m_systems)
        {
            // A type listed under more than one state gets a single shared instance.
            if (m_systems.ContainsKey(type))
            {
                continue;
            }
            GameObject obj = new GameObject(type.Name);
            obj.transform.SetParent(transform);
            GameSystem sys = (GameSystem)obj.AddComponent(type);
            m_systems.Add(type, sys);
            m_systemList.Add(sys);
        }
        if (state.m_childState != null)
        {
            foreach (GameState child in state.m_childState)
            {
                CreateSystems(child);
            }
        }
    }

    /// <summary>
    /// Depth-first search that fills path from Root to the target and backtracks on failure, so a
    /// miss leaves path as it was. Example: Shop gives [Root, Shop].
    /// </summary>
    private static bool FindPath(GameState state, EGameStateType target, List<GameState> path)
    {
        path.Add(state);
        if (state.m_stateType == target)
        {
            return true;
        }
        if (state.m_childState != null)
        {
            foreach (GameState child in state.m_childState)
            {
                if (FindPath(child, target, path))
                {
                    return true;
                }
            }
        }
        path.RemoveAt(path.Count - 1);
        return false;
    }

    /// <summary>
    /// Leaves the states that are not on the new path, deepest first, then enters the new ones.
    /// States shared by both paths (Root) stay entered.
    /// </summary>
    private IEnumerator Switch(EGameStateType target)
    {
        List<GameState> path = new List<GameState>();
        // An unknown target is dropped before m_switching is set, so the next request can start on
        // the next frame.
        if (!FindPath(m_rootState, target, path))
        {
            Debugger.LogError("[GameRoot] unknown state {0}", target);
            yield break;
        }
        m_switching = true;
        // Length of the prefix both paths share. Example: current [Root, MainHome], target [Root,
        // Shop] gives 1, so MainHome is left and Shop entered. Switching to the current state
        // gives 2, and nothing is left or entered.
        int common = 0;
        while (common < m_curStates.Count && common < path.Count && m_curStates[common] == path[common])
        {
            common++;
        }

        List<GameSystem> leaving = new List<GameSystem>();
        for (int i = m_curStates.Count - 1; i >= common; i--)
        {
            leaving.AddRange(Systems(m_curStates[i]));
        }
        m_curStates.RemoveRange(common, m_curStates.Count - common);
        // Every leaving system gets _SysLeave before any of them gets SysLastLeave.
        foreach (GameSystem sys in leaving)
        {
            sys._SysLeave();
        }
        foreach (GameSystem sys in leaving)
        {
            sys.SysLastLeave();
        }

        // Waits for every enter phase, so m_switching clears only once the new state is fully
        // entered.
        yield return StartCoroutine(EnterStates(path.GetRange(common, path.Count - common)));
        m_switching = false;
    }

    private IEnumerator EnterStates(List<GameState> states)
    {
        List<GameSystem> entering = new List<GameSystem>();
        foreach (GameState state in states)
        {
            // The state counts as current at once, before its systems' enter coroutines finish.
            m_curStates.Add(state);
            Debugger.Log("[GameRoot] enter state {0}", state.m_stateType);
            foreach (GameSystem sys in Systems(state))
            {
                sys.EnableInState = state.m_stateType;
                sys._SysEnter();
                entering.Add(sys);
            }
        }
        // Each phase runs for all entering systems before the next begins, and the coroutines run
        // one after another, not in parallel.
        foreach (GameSystem sys in entering)
        {
            yield return StartCoroutine(sys.SysEnterCo());
        }
        foreach (GameSystem sys in entering)
        {
            if (sys.SysNeedReady)
            {
                yield return StartCoroutine(sys.SysReadyCo());
            }
        }
        foreach (GameSystem sys in entering)
        {
            sys._EnterFinish();
        }
        foreach (GameSystem sys in entering)
        {
            sys.OnStateChangeFinish();
        }
    }

    private List<GameSystem> Systems(GameState state)
    {
        List<GameSystem> result = new List<GameSystem>();
        foreach (Type type in state.m_systems)
        {
            // CreateSystems walked the same tree, so every type listed here has an instance.
            result.Add(m_systems[type]);
        }
        return result;
    }
}
