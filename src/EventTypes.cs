/*
 * Lists the game's event identifiers and the contract for the events that carry them. Events are
 * raised with an int key cast from EEventType, as in (int)EEventType.Sign_Show, and can carry two
 * untyped parameters that handlers read through IEvent.
 */
using UnityEngine;

/// <summary>
/// No member has an explicit number, so each takes its position counting from 0, and adding or
/// removing a member shifts the int key of every member after it.
/// </summary>
public enum EEventType
{
    GamePause, //游戏暂停    
    AwakeFromPauseStart,
    AwakeFromPauseEnd,
    Logout, // 退出
    NetDisconnected,       // 短线    
    /// <summary>
    /// This is a separate value from NetDisconnected above, so a handler registered for one does
    /// not receive the other.
    /// </summary>
    Net_Disconnected,       // 短线    
    Net_Connecting,		// 正在连接
    Net_Connected,		// 连接成功    
    Register_Show,
    Register_Hide,
    Account_Show,	// 显示账户面板
    Account_Hide,	// 隐藏账户面板
    Account_Update_AccountChanged,//更改账户成功;
    ServerList_Show,	// 显示服务器
    ServerList_Hide,// 隐藏服务器 
    ServerList_Update_ServerChanged,//当前服务器发生变化
    LoginBind_Show,	// 显示绑定界面
    LoginBind_Hide, // 隐藏绑定界面  
    LoginBind_Tips,//提示
    LoginNotice_Show,
    LoginNotice_Hide,
    LoginDaldanex_Show,
    LoginDaldanex_Hide,
    LoginSDKNoUI_Show,
    LoginSDKNoUI_Hide,
    Login_Update_AccountChanged,//更改账户成功;
    MainHome_Show,
    MainHome_Hide,
    Bag_Show,
    Bag_Hide,
    Bag_ShowDetail,
    Bag_HideDetail,
    Shop_Show,
    Shop_Hide,
    Setting_Show,
    Setting_Hide,
    Advertise_Finished,
    Advertise_Failed,
    Advertise_Skipped,
    Gift_Show,
    Gift_Hide,
    Teacher_Show,
    Teacher_Hide,
    Teacher_NextTeacher,
    LuckyDraw_Show,
    LuckyDraw_Hide,
    LuckyDraw_ShowReward,

    Hearts_LessHeart,
    Hearts_Update,
    Hearts_SpendHeart,

    Tips_Show,
    Sign_Show,
    Sign_Hide,
    Sign_Receive,
    Sign_Double,
    Sign_Update,
    Achievement_Show,
    Achievement_Hide,
    Achievement_Receive,
    Achievement_Update,
    LevelSelect_Show,
    LevelSelect_Hide,

    Battle_Show,
    Battle_Hide,
    Battle_Win,
    Battle_Lose,
    Battle_Pause,
    Battle_Revive,
    Battle_Balance,
    Battle_Start,
    Battle_ReadyAnimationDone,
    Battle_CreateNewGame,
    Battle_ShowAllCells,
    Battle_SelectCells,
    Battle_TimesUp,
    Battle_PlayTrashAnimation,
    Battle_SelectTrash,
    Battle_ShowInk,
    Battle_HideInk,
    Battle_InkBounce,
    Battle_ResetCombo,
    Battle_TrashMoveToMid,
    Battle_TrashMoveToEnd,
    Battle_TrashTypeMatch,
    Battle_PropCDPaused,
    Battle_PropCDContinued,
    Battle_UseRandom,
    Battle_UseAddTime,
    Battle_UseBoom,
    Battle_UseHint,
    Battle_UseColorHint,
    BossLevel_Show,
    BossLevel_Hide,
    BossBattle_Show,
    BossBattle_Hide,
};

public interface IEvent
{
    /// <summary>
    /// The int key is matched against the keys that handlers register, as in UISign's event map.
    /// </summary>
    int GetKey();

    object GetParam1();

    object GetParam2();


}
