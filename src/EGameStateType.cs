//状态类型
public enum EGameStateType
{
    None = 0,
    
    Empty = 1,
    
    Root = 2,
    
    PreInitial = 3,

    /// <summary>
    /// State values are grouped by range: below 100 for core states, the 100s for login, loading,
    /// pay and settings, the 200s for home menus and the 300s for level and battle states.
    /// </summary>
    Login = 100,

    PreLoad = 101,

    Pay = 102,
    
    PayStandAlone = 103,

    Setting = 104,
    
    //游戏部分
    MainHome = 200,
    Bag = 201,
    Shop = 202,
    Sign = 203,
    Achievement = 204,

    Level = 301,
    Battle = 302,
    BossLevel = 303,
    BossBattle = 304,
};

//状态切换的委托定义
public delegate void GameStateChangeEventHandler(EGameStateType newState, EGameStateType oldState);
