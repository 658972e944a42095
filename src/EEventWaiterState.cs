using UnityEngine;

/// <summary>
/// 收到事件后处理情况
/// </summary>
public enum EEventWaiterState
{
    Waiting = 0,    //正在等待
    Received = 1,   //已经收到
    OutOfTime = 2,  //等待超时
};
