using UnityEngine;

public enum ENetStateType
{
    None,

    Connecting,         //客户端状态: 初始化或连接中

    WaitingLogin,       //连接完成,等待登录     

    Connected,         //断线重连

    DisConnected,       //客户端连接断开

    ConnectServerError, //连接失败, 发送SocketError

    ServerIsFull,       //服务器满

    ServerWaitting,     //排队

    ReTry,
};

/// <summary>
/// MainConnection equals ConnectTypeStart, which makes ConnectTypeEnd 1, the count of connection
/// types.
/// </summary>
public enum ENetConnectType : int
{
    // 无效类型
    ConnectTypeNone = -1,

    // 起始类型
    ConnectTypeStart = 0,

    // 主要链接
    MainConnection = ConnectTypeStart,

    // 链接类型的最大值
    ConnectTypeEnd,
}

public enum EPauseType
{
    None = 0,
    Normal,
    Guide,
    PreGame,// 下一场游戏的预换牌时间
}

public enum GarbageType
{
    None,
    Recyclable,//可回收    
    Wet,//湿垃圾    
    Harmful,//有害垃圾    
    Dry,//干垃圾
}
public enum InkType
{
    None,
    StaticTrash,//静态垃圾
    MoveTrash,//会移动的垃圾（飞机 人 等等）
}

public struct GiftData
{
    public ITEMS_DATA m_itemData;
    public int m_count;
}
