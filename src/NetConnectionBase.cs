using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Base of a link to the game server: the queue of requests to send, the message sequence, the
/// link's type and state, the socket options and the heartbeat. NetSys updates it every frame.
/// </summary>
public abstract class NetConnectionBase
{
    #region 常量

    protected const int TcpClientReceiveBufferSize = 1024 * 256;
    protected const int TcpClientReceiveTimeout = 5000;
    protected const int TcpClientSendBufferSize = 1024 * 256;
    protected const int TcpClientSendTimeout = 5000;

    /// <summary>
    /// Seconds between two heartbeats while the link is up.
    /// </summary>
    private const float HeartBeatInterval = 10.0f;

    #endregion

    #region 属性

    /// <summary>
    /// Requests waiting to be sent, oldest first; locked by whoever reads or writes it.
    /// </summary>
    protected List<CSMsgRequest> m_CSMsgCToSend = new List<CSMsgRequest>();

    private int m_msgSeq = 0;
    private float m_heartBeatTime = 0.0f;

    /// <summary>
    /// The next message sequence: each read gives a new one, from any thread.
    /// </summary>
    public uint MsgSeq
    {
        get { return (uint)Interlocked.Increment(ref m_msgSeq); }
    }

    public ENetConnectType NetType { get; set; }

    /// <summary>
    /// Set by the main thread and by the socket's connect callback.
    /// </summary>
    public ENetStateType NetState { get; set; }

    #endregion

    #region 连接

    public abstract void SendMsg(csproto.CSMsgReqBody msg, Int32 iCmdId, UInt32 iSeqID = 0);

    public abstract bool IsConnected();

    public abstract void ConnectServer(string ip, Int32 port, ConnectCallBack ConnetCallback);

    public abstract void Disconnect();

    /// <summary>
    /// While the link is down the heartbeat clock waits, so the first heartbeat after a
    /// (re)connection comes one interval later.
    /// </summary>
    public virtual void Update()
    {
        if (!IsConnected())
        {
            m_heartBeatTime = Time.time;
        }
    }

    #endregion

    #region 心跳

    /// <summary>
    /// Sends a heartbeat through NetSys once an interval has passed since the last one.
    /// </summary>
    protected void SendHello()
    {
        if (IsOutOfHeatBeatTime())
        {
            m_heartBeatTime = Time.time;
            GameSystem.NetSys.SendHeartBeat();
        }
    }

    /// <summary>
    /// Whether the link is up and a heartbeat interval has passed since the last heartbeat.
    /// </summary>
    public bool IsOutOfHeatBeatTime()
    {
        return IsConnected() && Time.time - m_heartBeatTime >= HeartBeatInterval;
    }

    #endregion
}
