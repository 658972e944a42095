using UnityEngine;
using System.Net.Sockets;

/// <summary>
/// CNetSys.
/// </summary>
public class NetSys : GameSystem
{
    /// <summary>
    /// The m_main connection.
    /// </summary>
    private NetConnectionBase m_mainConnection = null;
    /// <summary>
    /// Indexed by (int)ENetConnectType and sized to ConnectTypeEnd, so a type at or beyond that
    /// value throws IndexOutOfRangeException. After SysFinalize the array is null, and the methods
    /// that use it return early.
    /// </summary>
    private NetConnectionBase[] m_netConnectionMap = new NetConnectionBase[(int)ENetConnectType.ConnectTypeEnd];

    private bool m_bWifiNotify = false;  // 当前是否已经通知过Wifi状态
    private bool m_bWifi = false;        // 当前Wifi状态

    /// <summary>
    /// Checks the wifi.
    /// </summary>
    public bool CheckWifiEnv
    {
        get {return m_bWifi; }
    }

    /// <summary>
    /// Checks the wifi.
    /// </summary>
    public void NotifyWifiEnv()
    {
        bool bWifi = false;
        // Only local-area reachability counts as wifi; carrier data counts as no wifi.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            bWifi = true;
            // Cleared so that the next loss of wifi logs again.
            m_bWifiNotify = false;
        }
        else
        {
            bWifi = false;
            // Logs once per loss, until local-area reachability returns.
            if (!m_bWifiNotify)
            {
                Debugger.Log("当前无Wifi网络，请保持网络畅通。");
                m_bWifiNotify = true;
            }
        }
        m_bWifi = bWifi;
    }

    /// <summary>
    /// Sends the heart beat.
    /// </summary>
    public void SendHeartBeat()
    {
        csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
        // The ID that Construct returns is sent as the command ID.
        int iCmdId = reqBody.Construct(typeof(csproto.CSReqHello));
        reqBody.Hello.Reserve = 0;
        this.SendMsg(reqBody, iCmdId, 0);
    }

    /// <summary>
    /// Determines whether ths instance is out of heatbeat time.
    /// </summary>
    /// <returns><c>true</c> if this instance is out of heatbeat time; otherwise, <c>false</c>.</returns>
    public bool IsOutOfHeatBeatTime()
    {
        if (m_mainConnection != null)
        {
            return m_mainConnection.IsOutOfHeatBeatTime();
        }
        // With no main connection this counts as not timed out.
        return false;
    }

    /// <summary>
    /// Connects the call back.
    /// </summary>
    /// <returns>The call back.</returns>
    /// <param name="bConnected">If set to <c>true</c> b connected.</param>
    public void NetConnectCallBack(bool bConnected)
    {
        // Only failures are handled; a successful connect returns without doing anything.
        if (bConnected == false)
        {
            Debugger.Log("网络异常", "连接服务器失败！");
            return;
        }
    }

    /// <summary>
    /// Gets the seqI.
    /// </summary>
    /// <returns>The seqI.</returns>
    public uint GetSeqID()
    {
        if (m_mainConnection != null)
        {
            return m_mainConnection.MsgSeq;
        }
        // Returns 0 when there is no main connection.
        return 0;
    }

    /// <summary>
    /// Connects the server.
    /// </summary>
    /// <param name="ip">Ip.</param>
    /// <param name="port">Port.</param>
    public void ConnectServer(string ip, int port, ConnectCallBack callback)
    {
        // Does nothing before SysEnter or after SysLeave, while the main connection is null.
        if (m_mainConnection != null)
        {
            m_mainConnection.ConnectServer(ip, port, callback);
        }
    }

    /// <summary>
    /// Sends the message.
    /// </summary>
    /// <param name="msg">Message.</param>
    /// <param name="iCmdId">I command identifier.</param>
    /// <param name="iSeqID">I sequence I.</param>
    public void SendMsg(csproto.CSMsgReqBody msg, int iCmdId, uint iSeqID = 0)
    {
        if (m_mainConnection != null)
        {
            m_mainConnection.SendMsg(msg, iCmdId, iSeqID);
            Debugger.LogDebug("SendMsg: {0}", iCmdId);
        }
    }

    /// <summary>
    /// Unlike ConnectionToServer, this does not reject ConnectTypeNone.
    /// </summary>
    public void SendMsg(ENetConnectType eType, csproto.CSMsgReqBody msg, int iCmdId, uint iSeqID = 0)
    {
        if (m_netConnectionMap == null)
        {
            return;
        }
        if (m_netConnectionMap[(int)eType] != null)
        {
            m_netConnectionMap[(int)eType].SendMsg(msg, iCmdId, iSeqID);
            Debugger.LogDebug("SendMsg: {0}", iCmdId);
        }
    }

    /// <summary>
    /// Connections to server.
    /// </summary>
    /// <param name="ip">Ip.</param>
    /// <param name="port">Port.</param>
    /// <param name="connectCallback">Connect callback.</param>
    public void ConnectionToServer(ENetConnectType eType, string ip, int port, ConnectCallBack connectCallback)
    {
        if (m_netConnectionMap == null)
        {
            return;
        }
        if (eType == ENetConnectType.ConnectTypeNone)
        {
            return;
        }
        // An existing connection for the type is reused. Otherwise a new one is created and stored
        // only after ConnectServer is called on it.
        if (m_netConnectionMap[(int)eType] != null)
        {
            m_netConnectionMap[(int)eType].ConnectServer(ip, port, connectCallback);
        }
        else
        {
            NetConnectionBase connection = Singleton<NetConnectionFactory>.Instance.CreateConnection();
            connection.NetType = eType;
            connection.ConnectServer(ip, port, connectCallback);
            m_netConnectionMap[(int)eType] = connection;
        }            
        Debugger.Log("ConnectServer {0}:{1}:{2}", ip, port, eType);
    }

    public void DisConnect(ENetConnectType eType)
    {
        if (m_netConnectionMap == null)
        {
            return;
        }
        if (m_netConnectionMap[(int)eType] != null)
        {
            m_netConnectionMap[(int)eType].Disconnect();
        }
    }

    /// <summary>
    /// Determines whether this instance is connected.
    /// </summary>
    /// <returns><c>true</c> if this instance is connected; otherwise, <c>false</c>.</returns>
    public bool IsConnected()
    {
        if (m_mainConnection != null)
        {
            return m_mainConnection.IsConnected();
        }
        return false;
    }

    public bool IsConnected(ENetConnectType eType)
    {
        if (m_netConnectionMap == null)
        {
            return false;
        }
        if (m_netConnectionMap[(int)eType] != null)
        {
            return m_netConnectionMap[(int)eType].IsConnected();
        }
        
        return false;
    }

    /// <summary>
    /// Subs the system initial.
    /// </summary>
    public override void SysInitial()
    {
        base.SysInitial();
    }

    /// <summary>
    /// Subs the system finalize.
    /// </summary>
    public override void SysFinalize()
    {
        base.SysFinalize();
        if (m_netConnectionMap != null)
        {
            // Slots below ConnectTypeStart are not visited, here or in SysUpdate.
            for (int i = (int)ENetConnectType.ConnectTypeStart; i < (int)ENetConnectType.ConnectTypeEnd; ++i)
            {
                if (m_netConnectionMap[i] != null)
                {
                    m_netConnectionMap[i].Disconnect();
                }
                m_netConnectionMap[i] = null;
            }
            m_netConnectionMap = null;
        }
        m_mainConnection = null;
    }

    /// <summary>
    /// Subs the system enter.
    /// </summary>
    public override bool SysEnter()
    {
        // The main connection also fills the ConnectTypeStart slot, so SysUpdate drives it and
        // typed calls with ConnectTypeStart reach it.
        m_mainConnection = Singleton<NetConnectionFactory>.Instance.CreateConnection();
        m_mainConnection.NetType = ENetConnectType.ConnectTypeStart;
        m_netConnectionMap[(int)ENetConnectType.ConnectTypeStart] = m_mainConnection;
        // Returns false without calling base.SysEnter, unlike the other systems.
        return false;
    }

    public override void SysLeave()
    {
        if (m_bWifiNotify == false)
        {
            // CancelInvoke stops every pending Invoke call on this component.
            CancelInvoke();
        }
        if (m_mainConnection != null)
        {
            m_mainConnection.Disconnect();
            // Only the field is cleared. The map slot still holds the disconnected object, so
            // SysUpdate keeps calling its Update.
            m_mainConnection = null;
        }
        Debugger.Log("CNetSys::SysLeave()");
    }

    public override void SysUpdate()
    {
        // Runs on every frame while a missing-wifi notice is active.
        if (m_bWifiNotify == true)
        {
            CancelInvoke();
        }
        if (m_netConnectionMap == null)
        {
            return;
        }
        for (int i = (int)ENetConnectType.ConnectTypeStart; i < (int)ENetConnectType.ConnectTypeEnd; ++i)
        {
            if (m_netConnectionMap[i] != null)
            {
                m_netConnectionMap[i].Update();
            }
        }
    }
}
