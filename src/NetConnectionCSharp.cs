/*
 * Carries request and response messages between the client and a server over either a WebSocket or
 * a raw TCP socket. Each message is framed as a 12-byte head (body length, command id, sequence
 * number) followed by a protobuf body that can be ciphered. Callers queue requests with SendMsg.
 * The WebSocket class sends and receives one message per Update on the calling thread. The TCP
 * class hands the shared request list to a sender thread and collects decoded responses from a
 * receiver thread into a locked queue. Each Update drives a connection state machine that reports
 * connect results through a callback, and after a drop retries at least 10 seconds apart, up to 10
 * times, broadcasting decoded responses as NetEvent keyed by command id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Fixed 12-byte message head used in both directions. PkgLength holds the body length only, not
/// these 12 bytes, so a 20-byte body travels as 32 bytes in total.
/// </summary>
public class CSMsgHead
{
    public UInt32 PkgLength;
    public Int32 CmdID;
    public UInt32 MsgSeq;

    /// <summary>
    /// Reads the three fields in declaration order from the start of buf, four bytes each, so buf
    /// must hold at least 12 bytes or BinaryReader throws at end of stream.
    /// </summary>
    public Int32 unpack(byte[] buf, Int32 ver)
    {
        MemoryStream mStream = new MemoryStream(buf);
        BinaryReader mReader = new BinaryReader(mStream);
        PkgLength = mReader.ReadUInt32();
        CmdID = mReader.ReadInt32();
        MsgSeq = mReader.ReadUInt32();

        return 0;
    }

    /// <summary>
    /// Builds the wire head by concatenating the BitConverter bytes of the three fields, 4 bytes
    /// each, at offsets 0, 4 and 8, the same order unpack reads them.
    /// </summary>
    public byte[] ToByte()
    {
        byte[] PkgLengthBytes = BitConverter.GetBytes(PkgLength);
        byte[] CmdIDBytes = BitConverter.GetBytes(CmdID);
        byte[] MsgSeqBytes = BitConverter.GetBytes(MsgSeq);

        byte[] headBytes = new byte[PkgLengthBytes.Length + CmdIDBytes.Length + MsgSeqBytes.Length];
        Buffer.BlockCopy(PkgLengthBytes, 0, headBytes, 0, PkgLengthBytes.Length);
        Buffer.BlockCopy(CmdIDBytes, 0, headBytes, PkgLengthBytes.Length, CmdIDBytes.Length);
        Buffer.BlockCopy(MsgSeqBytes, 0, headBytes, PkgLengthBytes.Length + CmdIDBytes.Length, MsgSeqBytes.Length);

        return headBytes;
    }
}
/// <summary>
/// Outgoing message. Head starts allocated so SendMsg can set its fields directly, and PkgLength is
/// filled in only when the body is serialized for sending.
/// </summary>
public class CSMsgRequest
{
    public CSMsgHead Head = new CSMsgHead();
    public csproto.CSMsgReqBody Body;
}
/// <summary>
/// Incoming message; both fields are assigned by the receive paths only after the body decodes,
/// before the response is broadcast.
/// </summary>
public class CSMsgResponse
{
    public CSMsgHead Head;
    public csproto.CSMsgResBody Body;
}

   
/// <summary>
/// Connection that does all its work on the thread that calls Update: per Update it sends at most
/// one queued request and decodes at most one received frame. The WebSocket is started through the
/// scene's SetupGame component.
/// </summary>
public class WSConnectionCSharp: NetConnectionBase
{
    private string m_ip = "1.2.3.4";
    private Int32 m_port;
    /// <summary>
    /// Caller's connect callback; it is kept across retries and cleared only by CloseConnect with
    /// its default argument.
    /// </summary>
    private ConnectCallBack m_connetCallback;
    /// <summary>
    /// Reconnect attempts left; ConnectServer resets it to 10 and UpdateNetState decrements it once
    /// per attempt.
    /// </summary>
    private Int32 m_retryTimes = 10;
    /// <summary>
    /// Time.time of the last Disconnect or retry attempt; the ReTry state waits delayConnectionTime
    /// seconds past it before trying again.
    /// </summary>
    private float disconnnectTime;
    private float delayConnectionTime = 10.0f;
    /// <summary>
    /// Status handed to the callback on the next successful Connecting step; set to ReConnSuccess
    /// before a retry so that success is reported as a reconnect.
    /// </summary>
    private ConnectionStatus m_connStatus = ConnectionStatus.ConnSuccess;
    private WebSocket m_webSocket;
    /// <summary>
    /// When this is 1, every outgoing body is ciphered after serialization and every incoming body
    /// is ciphered back before decoding.
    /// </summary>
    private Int32 GS_CLIENT_ENCRYPT = 1;

    public WSConnectionCSharp()
    {
    }

      

    //主线程发送数据
    public override void SendMsg(csproto.CSMsgReqBody msg, Int32 iCmdId, UInt32 iSeqID = 0)
    {
        // A request made while disconnected is dropped with a warning, not queued for later.
        if (!IsConnected())
        {
            Debugger.LogWarning("无法进入游戏，没有网络.");
            return;
        }

        CSMsgRequest req = new CSMsgRequest();
        req.Head.CmdID = iCmdId;
        // A sequence id of 0 means none was given, so MsgSeq is used instead.
        if (iSeqID == 0)
        {
            req.Head.MsgSeq = MsgSeq;
        }
        else
        {
            req.Head.MsgSeq = iSeqID;
        }

        req.Body = msg;

        // Appends under the list's own lock; UpdateSendMsg later removes entries from the front,
        // one per Update.
        lock (m_CSMsgCToSend)
        {
            m_CSMsgCToSend.Add(req);
        }
    }
    /// <summary>
    /// Sends the oldest queued request: serialize the body with protobuf, optionally cipher it,
    /// then prepend the head whose PkgLength is the final body length. A 20-byte body gives a frame
    /// of 12 + 20 = 32 bytes, sent as one WebSocket message.
    /// </summary>
    void UpdateSendMsg()
    {
        if(IsConnected() && m_CSMsgCToSend.Count > 0)
        {
            CSMsgRequest mCsMsgRequest = null;
            mCsMsgRequest = m_CSMsgCToSend[0];
            m_CSMsgCToSend.RemoveAt(0);
            if (mCsMsgRequest != null)
            {
                MemoryStream stream = new MemoryStream();
                ProtoBuf.Serializer.Serialize(stream, mCsMsgRequest.Body);
                Int64 length = stream.Length;
                try
                {
                    // Copies the serialized bytes out of the stream; Position must be reset to 0
                    // first because Serialize leaves it at the end.
                    byte[] buf = new byte[length];
                    stream.Position = 0;
                    stream.Read(buf, 0, buf.Length);

                    if (GS_CLIENT_ENCRYPT.Equals(1))
                    {
                        Cipher(ref buf, "This is a key");
                    }

                    // Taken after ciphering; the cipher changes bytes in place but not their
                    // count, so this equals the serialized length.
                    Int32 bodyLen = buf.Length;
                    mCsMsgRequest.Head.PkgLength =(UInt32) bodyLen;
                    byte[] headBuf = mCsMsgRequest.Head.ToByte();
                    byte[] totalBuf = new byte[bodyLen + headBuf.Length];
                    Buffer.BlockCopy(headBuf, 0, totalBuf, 0, headBuf.Length);
                    Buffer.BlockCopy(buf, 0, totalBuf, headBuf.Length, buf.Length);
                    Debugger.Log("head len {0} body len {1} all len {2}", headBuf.Length, bodyLen, totalBuf.Length);
                    m_webSocket.Send(totalBuf);
                }
                catch (Exception e)
                {
                    // A failure drops this request, which has already been removed from the queue.
                    Debugger.LogError("WSConnectionCSharp:UpdateSendMsg: " + e.Message);
                }
            }

            }
        }
    /// <summary>
    /// Decodes one WebSocket frame per call: the first 12 bytes are the head and the next PkgLength
    /// bytes the body. A frame shorter than head plus body is dropped, and a body that fails
    /// protobuf decoding is logged and dropped. Otherwise the response is broadcast at once as a
    /// NetEvent.
    /// </summary>
    void UpdateReceiveMsg()
    {
        if (IsConnected())
        {
            // A null from Recv means no frame is waiting this Update.
            byte[] data = m_webSocket.Recv();
            if (data == null)
            {
                return;
            }
            Debugger.Log("fffffUpdateReceiveMsg");
            Int32 headLen = 3 * 4;
            byte[] headBuf = new byte[headLen];
            Array.Copy(data, headBuf, headBuf.Length);

            CSMsgHead head = new CSMsgHead();
            Int32 ret = head.unpack(headBuf, csproto.Consts.CS_PROTO_VERSION);
            if (ret != 0)
            {
                Debugger.LogError("cmdid = " + head.CmdID.ToString());
                Debugger.LogError("CNetSysScan packet Head error: " + ret);
            }
            Int32 bodyLen = (Int32)(head.PkgLength);
            if (data.Length < headLen + bodyLen)
            {
                Debugger.LogError("what");
                return;
            }
            // Copies only the body slice, so any bytes past PkgLength in the frame are ignored.
            MemoryStream memory = new MemoryStream(data, headLen, bodyLen);
            byte[] buf = memory.ToArray();

            if (GS_CLIENT_ENCRYPT.Equals(1))
            {
                // The same cipher as sending: XOR with the same key stream restores the original
                // bytes.
                Cipher(ref buf, "This is a key");
            }

            memory = new MemoryStream(buf);
            csproto.CSMsgResBody body = null;
            try
            {
                body = ProtoBuf.Serializer.Deserialize<csproto.CSMsgResBody>(memory);
            }
            catch (System.Exception e)
            {
                Debugger.LogError("cmdid = " + head.CmdID.ToString());
                Debugger.LogError("CNetSys:scan packet body error:" + e.Message + "");

                Debugger.LogError("CNetSys:scan packet body error:" + e.StackTrace + "");

                Debugger.LogError("CNetSys:scan packet body error:" + (e.InnerException != null ? e.InnerException.Message : "") + "");

                return;
            }

            CSMsgResponse _mCsMsgResponse = new CSMsgResponse();
            _mCsMsgResponse.Head = head;
            _mCsMsgResponse.Body = body;

            var events = GameSystem.EventMgr;
            Debugger.LogError(" {0} {1} {2}", events == null, _mCsMsgResponse.Head.CmdID, _mCsMsgResponse.Body.Hello == null);
            // With no event manager, the decoded response is discarded.
            if (events != null)
            {
                events.TriggerEvent(new NetEvent(_mCsMsgResponse.Head.CmdID, _mCsMsgResponse));

            }
        }
    }
    /// <summary>
    /// Stream cipher applied in place. A 256-entry permutation is shuffled from the key, then each
    /// byte is XORed with the next key-stream byte. The state is rebuilt on every call, so each
    /// message starts at the same key-stream position, and running it twice on one buffer restores
    /// the input.
    /// </summary>
    private void Cipher(ref byte[] bytes, string skey)
    {
        
        byte[] key = Encoding.ASCII.GetBytes(skey);

        byte[] sbox = new byte[256];
        byte[] k = new byte[256];
        byte temp;
        int i;

        for (i = 0; i < 256; i++)
        {
            sbox[i] = (byte)i;
            // The key repeats to fill 256 entries: with a 5-byte key, k[5] is key[0] and k[7] is
            // key[2].
            k[i] = key[i % key.GetLength(0)];
        }

        int j;
        i = j = 0;
        // Key scheduling: each position swaps with an index driven by the running sum of
        // permutation and key bytes, mod 256.
        for (i = 0; i < 256; i++)
        {
            j = (j + sbox[i] + k[i]) % 256;
            temp = sbox[i];
            sbox[i] = sbox[j];
            sbox[j] = temp;
        }

        i = j = 0;
        // Key-stream loop: one swap and one output byte per data byte, so the output length equals
        // the input length.
        for (int x = 0; x < bytes.GetLength(0); x++)
        {
            i = (i + 1) % 256;
            j = (j + sbox[i]) % 256;
            temp = sbox[i];
            sbox[i] = sbox[j];
            sbox[j] = temp;
            int t = (sbox[i] + sbox[j]) % 256;
            bytes[x] ^= sbox[t];
        }
    }

    //判断消息链路是否连通
    public override bool IsConnected()
    {
        return m_webSocket!=null  && m_webSocket.IsConnection(); 
    }

    public override void ConnectServer(string ip, Int32 port, ConnectCallBack ConnetCallback)
    {
        // Must come first because its CloseConnect clears m_connetCallback; the new callback is
        // stored only afterwards so it survives.
        Disconnect();

        m_connetCallback = ConnetCallback;
        m_ip = ip;
        m_port = port;

        m_retryTimes = 10;

        ServerConnecting();

        Debugger.Log("ConnectServer IP = {0}; Port ={1}", m_ip, m_port);
    }

  

    /// <summary>
    /// Closes the socket and clears the callback only if a socket exists, but always records the
    /// time and raises NetDisconnected, even when nothing was connected.
    /// </summary>
    public override void Disconnect()
    {
       if(m_webSocket != null)
       {
           CloseConnect();
       }

        disconnnectTime = Time.time;
        GameSystem.EventMgr.TriggerEvent(new SysEvent(EEventType.NetDisconnected, NetType, null));
    }

    /// <summary>
    /// Order per frame: advance the state machine, send one queued request, receive one frame, then
    /// SendHello.
    /// </summary>
    public override void Update()
    {
        base.Update();
        UpdateNetState();
        UpdateSendMsg();
        UpdateReceiveMsg();
        SendHello();
    }
    /// <summary>
    /// State machine stepped once per Update. It does nothing while no socket exists, so once the
    /// final failed retry closes the socket, the state stays DisConnected until ConnectServer is
    /// called again.
    /// </summary>
    private void UpdateNetState()
    {
        if(m_webSocket == null)
        {
            return;
        }
        // On connect, reports m_connStatus (ConnSuccess, or ReConnSuccess after a retry) to the
        // callback, then resets it to ConnSuccess for the next cycle.
        if (NetState == ENetStateType.Connecting && IsConnected())
        {
            if (m_connetCallback != null)
            {
                m_connetCallback((Int32)m_connStatus);
            }

            if (m_connStatus == ConnectionStatus.ReConnSuccess)
            {
                GameSystem.EventMgr.TriggerEvent(new GameEvent(GameEvent.ReconnectComplete));
            }

            m_connStatus = ConnectionStatus.ConnSuccess;
            NetState = ENetStateType.Connected;
            Debugger.Log("Net Connected!!!!!!");
        }
        else if (NetState == ENetStateType.ConnectServerError)
        {
            if (m_connetCallback != null)
            {
                m_connStatus = ConnectionStatus.ConnFailure;
                m_connetCallback((Int32)m_connStatus);
            }
            NetState = ENetStateType.DisConnected;
        }
        ////掉线了
        else if (NetState == ENetStateType.Connected && !IsConnected())
        {
            // A drop after a connection raises BeginReConnect and moves straight to ReTry.
            GameSystem.EventMgr.TriggerEvent(new GameEvent(GameEvent.BeginReConnect));
            NetState = ENetStateType.ReTry;
        }
        //断开连接
        else if (NetState == ENetStateType.DisConnected)
        {
            // DisConnected becomes ReTry on the next Update, so a failed connect also enters the
            // retry wait.
            NetState = ENetStateType.ReTry;
        }
        else if (NetState == ENetStateType.ReTry)  //尝试重新连接
        {
            // With disconnnectTime at 100, the first attempt happens on the first Update at or
            // after 110. Each attempt resets the clock, so attempts are at least 10 seconds apart.
            if (Time.time - disconnnectTime < delayConnectionTime)
            {
                return;
            }
            disconnnectTime = Time.time;
            if (m_retryTimes > 0)
            {
                // Set before reconnecting so that a later success is reported as ReConnSuccess and
                // raises ReconnectComplete.
                m_connStatus = ConnectionStatus.ReConnSuccess;
                RetryConnect();
                m_retryTimes--;
            }
            else
            {
                // Retry budget used up: report failure, then close the socket and clear the
                // callback, which stops further state changes.
                m_connStatus = ConnectionStatus.ConnFailure;
                if (m_connetCallback != null)
                {
                    m_connetCallback((Int32)m_connStatus);
                }
                CloseConnect();
                NetState = ENetStateType.DisConnected;
            }
        }
    }
    /// <summary>
    /// Closes without clearing the callback so the caller still hears the result of the new
    /// attempt.
    /// </summary>
    private void RetryConnect()
    {
        CloseConnect(false);
        GameSystem.EventMgr.TriggerEvent(new GameEvent(GameEvent.ReConnectCheckServerVersion));
        ServerConnecting();
    }
    void ServerConnecting()
    {
        m_webSocket = new WebSocket(new Uri(string.Format("ws://{0}:{1}", m_ip, m_port)), CallBackMethod);
        GameObject.FindObjectOfType<SetupGame>().StartWebSocket(m_webSocket);
        NetState = ENetStateType.Connecting;
    }

    void SetTerminateFlag()
    {
    }

    void WaitTermination()
    {
    }

    void StartReceiveThread()
    {

    }

    void StartSendThread()
    {

    }

    /// <summary>
    /// Closes an open socket and always drops the reference; passing false keeps the callback for
    /// RetryConnect.
    /// </summary>
    void CloseConnect(bool clearCallback = true)
    {
        if(m_webSocket == null)
        {
            return;
        }

        SetTerminateFlag();
        WaitTermination();

        if (m_webSocket.IsConnection())
        {
            m_webSocket.Close();
        }
        m_webSocket = null;

        if (clearCallback)
        {
            m_connetCallback = null;
        }
    }
    /// <summary>
    /// Records the WebSocket's connect result in m_connStatus, which UpdateNetState later hands to
    /// the callback.
    /// </summary>
    private void CallBackMethod(bool res, string errorMsg)
    {
        if (res)
        {
            m_connStatus = ConnectionStatus.ConnSuccess;
        }
        else
        {
            m_connStatus = ConnectionStatus.ConnFailure;
        }
    }
}
   
/// <summary>
/// TCP connection. BeginConnect completes on a callback thread that only sets NetState. The main
/// thread's UpdateNetState then starts one sender and one receiver thread, which share the request
/// list and the response queue with main-thread code through locks.
/// </summary>
public class NetConnectionCSharp : NetConnectionBase
{
    /// <summary>
    /// Responses decoded by the receiver thread and drained by TriggerEvent on the main thread,
    /// always under a lock on the queue itself.
    /// </summary>
    private Queue<CSMsgResponse> m_packetQueue;
    private ConnectCallBack m_connetCallback;
    private ReceiverThread m_receiver;
    private SenderThread m_sender;
    private TcpClient m_tcpClient;
    private Int32 m_port;
    private float disconnnectTime;
    private string m_ip = "1.2.3.4";
    private Int32 m_retryTimes = 10;
    private float delayConnectionTime = 10.0f;
    private ConnectionStatus m_connStatus = ConnectionStatus.ConnSuccess;

    public NetConnectionCSharp()
    {
        m_packetQueue = new Queue<CSMsgResponse>();
    }

    /// <summary>
    /// Called from the receiver thread; it blocks while TriggerEvent holds the lock during
    /// dispatch.
    /// </summary>
    private void EnqueueRespondMsg(CSMsgResponse msg)
    {
        lock (m_packetQueue)
        {
            m_packetQueue.Enqueue(msg);
        }
    }

    /// <summary>
    /// Drains every queued response in arrival order and broadcasts each as a NetEvent keyed by its
    /// command id. Responses are dequeued even when no event manager exists, so they are lost in
    /// that case.
    /// </summary>
    private void TriggerEvent()
    {
        CSMsgResponse _mCsMsgResponse = null;
        EventManager events;
        lock (m_packetQueue)
        {
            while (m_packetQueue.Count > 0)
            {
                _mCsMsgResponse = m_packetQueue.Dequeue();
                //事件广播
                events = GameSystem.EventMgr;
                if (events != null)
                {
                    events.TriggerEvent(new NetEvent(_mCsMsgResponse.Head.CmdID, _mCsMsgResponse));

                }
            }

        }
    }
    //主线程发送数据
    public override void SendMsg(csproto.CSMsgReqBody msg, Int32 iCmdId, UInt32 iSeqID = 0)
    {
        if (!IsConnected())
        {
            Debugger.LogWarning("无法进入游戏，没有网络.");
            return;
        }

        CSMsgRequest req = new CSMsgRequest();
        req.Head.CmdID = iCmdId;
        if (iSeqID == 0)
        {
            req.Head.MsgSeq = MsgSeq;
        }
        else
        {
            req.Head.MsgSeq = iSeqID;
        }

        req.Body = msg;

        // The lock matters here because SenderThread removes entries from this same list on its
        // own thread.
        lock (m_CSMsgCToSend)
        {
            m_CSMsgCToSend.Add(req);
        }


    }

    //判断消息链路是否连通
    public override bool IsConnected()
    {
        return m_tcpClient != null  && m_tcpClient.Connected; 
    }


    public override void ConnectServer(string ip, Int32 port, ConnectCallBack ConnetCallback)
    {
        // Runs first because it clears m_connetCallback; storing the new callback afterwards keeps
        // it.
        Disconnect();

        m_connetCallback = ConnetCallback;
        m_ip = ip;
        m_port = port;

        m_retryTimes = 10;

        ServerConnecting();

        Debugger.Log("ConnectServer IP = {0}; Port ={1}", m_ip, m_port);
    }

    //主动断开
    public override void Disconnect()
    {
        if (m_tcpClient != null)
        {
            CloseConnect();
        }

        disconnnectTime = Time.time;
        // Raised even when no client existed.
        GameSystem.EventMgr.TriggerEvent(new SysEvent(EEventType.NetDisconnected, NetType, null));
    }

    /// <summary>
    /// Sending and receiving happen on the worker threads, so Update only advances state and
    /// dispatches queued responses.
    /// </summary>
    public override void Update()
    {
        base.Update();

        UpdateNetState();
        TriggerEvent();
        SendHello();
    }
    /// <summary>
    /// Same state machine as the WebSocket class, except that the Connecting step also starts the
    /// worker threads. ConnectServerError is set by CallBackMethod from its own thread.
    /// </summary>
    private void UpdateNetState()
    {
        if (m_tcpClient == null)
        {
            return;
        }
        if (NetState == ENetStateType.Connecting && IsConnected())
        {
            // The threads start only once connected, since both use the client's NetworkStream.
            StartSendThread();
            StartReceiveThread();

            if (m_connetCallback != null)
            {
                m_connetCallback((Int32)m_connStatus);
            }
            if (m_connStatus == ConnectionStatus.ReConnSuccess)
            {
                GameSystem.EventMgr.TriggerEvent(new GameEvent(GameEvent.ReconnectComplete));
            }

            m_connStatus = ConnectionStatus.ConnSuccess;
            NetState = ENetStateType.Connected;
            Debugger.Log("Net Connected!!!!!!");
        }
        else if (NetState == ENetStateType.ConnectServerError)
        {
            if (m_connetCallback != null)
            {
                m_connStatus = ConnectionStatus.ConnFailure;
                m_connetCallback((Int32)m_connStatus);
            }
            NetState = ENetStateType.DisConnected;
        }
        ////掉线了
        else if (NetState == ENetStateType.Connected && !IsConnected())
        {
            GameSystem.EventMgr.TriggerEvent(new GameEvent(GameEvent.BeginReConnect));
            NetState = ENetStateType.ReTry;
        }
        //断开连接
        else if (NetState == ENetStateType.DisConnected)
        {
            NetState = ENetStateType.ReTry;
        }
        else if (NetState == ENetStateType.ReTry)  //尝试重新连接
        {
            // Same spacing as the WebSocket class: each attempt resets disconnnectTime.
            if (Time.time - disconnnectTime < delayConnectionTime)
            {
                return;
            }
            disconnnectTime = Time.time;
            if (m_retryTimes > 0)
            {
                m_connStatus = ConnectionStatus.ReConnSuccess;
                RetryConnect();
                m_retryTimes--;
            }
            else
            {
                m_connStatus = ConnectionStatus.ConnFailure;
                if (m_connetCallback != null)
                {
                    m_connetCallback((Int32)m_connStatus);
                }
                // After this the client is null, so UpdateNetState returns early and the state
                // stays DisConnected.
                CloseConnect();
                NetState = ENetStateType.DisConnected;
            }
        }
    }

    /// <summary>
    /// CloseConnect(false) stops the threads and disposes the client but keeps the callback;
    /// ServerConnecting then builds a new client.
    /// </summary>
    private void RetryConnect()
    {
        CloseConnect(false);
        GameSystem.EventMgr.TriggerEvent(new GameEvent(GameEvent.ReConnectCheckServerVersion));
        ServerConnecting();
    }

    /// <summary>
    /// Creates a client for the resolved address family if none exists, then starts an asynchronous
    /// connect whose result arrives in CallBackMethod with this object as state.
    /// </summary>
    void ServerConnecting()
    {
        string ip = m_ip;
        AddressFamily family = AddressFamily.InterNetwork;
        // The out values give the address to dial and the address family for a new client.
        Network.GetIPType(m_ip, out ip, out family);

        if (m_tcpClient == null)
        {
            m_tcpClient = new TcpClient(family);

        }

        // Set first: a refused connect can call back before BeginConnect returns.
        NetState = ENetStateType.Connecting;

        m_tcpClient.BeginConnect(ip, m_port, CallBackMethod, this);
    }


    /// <summary>
    /// Flags both threads before waiting on either, so they stop together instead of one after the
    /// other.
    /// </summary>
    void SetTerminateFlag()
    {
        if (m_sender != null)
        {
            m_sender.SetTerminateFlag();
        }

        if (m_receiver != null)
        {
            m_receiver.SetTerminateFlag();
        }

    }

    void WaitTermination()
    {
        if (m_sender != null)
        {
            m_sender.WaitTermination();
        }

        if (m_receiver != null)
        {
            m_receiver.WaitTermination();
        }
    }

    /// <summary>
    /// The receiver reads the client's NetworkStream and hands decoded responses back through
    /// EnqueueRespondMsg.
    /// </summary>
    void StartReceiveThread()
    {
        if (m_tcpClient == null)
        {
            return;
        }

        m_receiver = new ReceiverThread(m_tcpClient.GetStream(),this);
        m_receiver.Run();
    }

    /// <summary>
    /// The sender gets the same list object that SendMsg fills, so both lock that list.
    /// </summary>
    void StartSendThread()
    {
        if (m_tcpClient == null)
        {
            return;
        }

        m_sender = new SenderThread(m_tcpClient.GetStream(), m_CSMsgCToSend, m_tcpClient, this);
        m_sender.Run();
    }

    void CloseConnect(bool clearCallback = true)
    {
        if (m_tcpClient == null)
        {
            return;
        }

        // Threads are stopped and waited for before the stream and client close, so neither worker
        // is mid-read or mid-write on a closed stream.
        SetTerminateFlag();

        WaitTermination();


        if (m_tcpClient.Connected)
        {
            m_tcpClient.GetStream().Close();
        }
        // The client is closed and dropped in every case, so the next connect creates a fresh
        // TcpClient.
        m_tcpClient.Close();
        m_tcpClient = null;

        if (clearCallback)
        {
            m_connetCallback = null;
        }
    }


    //经过3次握手后的回调
    //不管connect是否成功，该回调必定被调用．
    //这里判断连接成功，仅代表TCP连接成功，网络断开后、对端不存在后，TCP连接还是判断成功的．
    void CallBackMethod(System.IAsyncResult asyncresult)
    {
        // Runs on a thread-pool thread, not the main thread, and reaches the client through the
        // state object passed to BeginConnect.
        NetConnectionCSharp netsys = asyncresult.AsyncState as NetConnectionCSharp;
        TcpClient client = netsys.m_tcpClient;
        if (client == null)
        {
            // The link was closed before this callback came.
            return;
        }
        // No socket, or a socket that is not connected, means the connect failed; the main thread
        // acts on ConnectServerError in its next Update.
        if (client.Client == null || client.Connected == false)
        {
            netsys.NetState = ENetStateType.ConnectServerError;
        }
        else
        {
            bool isconnected = false;

            try
            {
                // Disables Nagle batching so small messages go out without delay.
                client.NoDelay = true;
                client.ReceiveBufferSize = TcpClientReceiveBufferSize;
                client.ReceiveTimeout = TcpClientReceiveTimeout;
                client.SendBufferSize = TcpClientSendBufferSize;
                client.SendTimeout = TcpClientSendTimeout;

                isconnected = true;
            }
            catch (Exception ex)
            {
                isconnected = false;
                if (ex is SocketException)
                {
                    SocketException se = (SocketException)ex;

                    // NoBufferSpaceAvailable while applying options still counts as connected; any
                    // other failure marks ConnectServerError.
                    if (se.ErrorCode == (int)SocketError.NoBufferSpaceAvailable)
                    {
                        isconnected = true;
                    }
                }

                Debugger.LogError("CNetSys:CallBackMethod: exception " + ex.Message);
            }
            finally
            {
                if (!isconnected)
                {
                    netsys.NetState = ENetStateType.ConnectServerError;

                }
            }
        }

        try
        {
            // EndConnect completes the asynchronous operation started by BeginConnect.
            client.EndConnect(asyncresult);
        }
        catch (Exception)
        {
            // A refused or closed connect is already ConnectServerError above; left unhandled in
            // this callback it would end the process.
        }
    }

    /// <summary>
    /// 数据接收线程
    /// </summary>
    class ReceiverThread : NetThread
    {
        /// <summary>
        /// Receive buffer capacity of 256 KiB; a packet, head included, must fit in it whole.
        /// </summary>
        const UInt32 MaxPacketSize = 1024 * 256;//262144;
        /// <summary>
        /// Size of the head alone; fewer buffered bytes cannot start a packet.
        /// </summary>
        const UInt32 MinPacketSize = 12;  // 3 integer

        byte[] m_recBufReal;
        byte[] m_recBuf;
        /// <summary>
        /// Bytes buffered from index 0; a finished packet is removed by shifting the remaining
        /// bytes to the front.
        /// </summary>
        int m_recBufOffset;//接收缓冲区中，当前已经收到的数据大小，从开始位置到当前的位移位置

        NetConnectionCSharp m_NetConnection;
        public ReceiverThread(NetworkStream stream,NetConnectionCSharp netSys)
            : base(stream)
        {
            m_recBufReal = new byte[MaxPacketSize];
            m_recBuf = new byte[MaxPacketSize];


            m_recBufOffset = 0;

            m_NetConnection = netSys;
        }



        /// <summary>
        /// Alternates reading and scanning until the terminate flag is set, with each pass decoding
        /// at most one packet.
        /// </summary>
        protected override void Main()
        {
            while (!IsTerminateFlagSet())
            {
                ReadFromStream();
                ScanPackets();

            }
        }

        /// <summary>
        /// 从TCP串流中读取当前可用的数据，没有数据时休眠
        /// </summary>
        protected void ReadFromStream()
        {
            if (NetStream.DataAvailable)
            {
                try
                {
                    // Appends after the bytes already held, limited to the free space left.
                    m_recBufOffset += NetStream.Read(m_recBuf, m_recBufOffset, m_recBuf.Length - m_recBufOffset);
                }
                catch (Exception ex)
                {
                    Debugger.LogError(ex.ToString());
                }
            }
            else
            {
                // Sleeps 16 ms when no data is waiting, rather than polling in a tight loop.
                Thread.Sleep(16);
            }
        }
        /// <summary>
        /// Takes one packet from the front of the buffer. With 50 bytes buffered and a head saying
        /// 20, it decodes bytes 12 to 31, queues the response and moves the remaining 18 bytes to
        /// the front. bSleep is never set true, so the loop body runs once per call.
        /// </summary>
        protected void ScanPackets()
        {
            bool bSleep = false;
            do
            {
                bSleep = false;
                if (m_recBufOffset < MinPacketSize)
                {
                    break;
                }
                //处理包头
                Int32 headLen = 3 * 4;
                byte[] headBuf = new byte[headLen];
                Array.Copy(m_recBuf, headBuf, headBuf.Length);

                CSMsgHead head = new CSMsgHead();
                Int32 ret = head.unpack(headBuf, csproto.Consts.CS_PROTO_VERSION);
                if (ret != 0)
                {
                    Debugger.LogError("cmdid = " + head.CmdID.ToString());
                    Debugger.LogError("CNetSysScan packet Head error: " + ret);
                }

                Int32 bodyLen = (Int32)(head.PkgLength);
                // Partial packet: keep the bytes and wait for more data on a later pass.
                if (m_recBufOffset < headLen + bodyLen)
                {
                    break;
                }

                //处理body
                MemoryStream memory = new MemoryStream(m_recBuf, headLen, bodyLen);
                byte[] buf = memory.ToArray();

                if (GS_CLIENT_ENCRYPT.Equals(1))
                {
                    Cipher(ref buf, key);
                }

                memory = new MemoryStream(buf);
                csproto.CSMsgResBody body = null;
                try
                {
                    body = ProtoBuf.Serializer.Deserialize<csproto.CSMsgResBody>(memory);
                }
                catch (Exception e)
                {
                    Debugger.LogError("cmdid = " + head.CmdID.ToString());
                    Debugger.LogError("CNetSys:scan packet body error:" + e.Message + "");

                    Debugger.LogError("CNetSys:scan packet body error:" + e.StackTrace + "");

                    Debugger.LogError("CNetSys:scan packet body error:" + (e.InnerException != null ? e.InnerException.Message : "") + "");
                }

                // A body that cannot be read is dropped below like any other packet.
                if (body != null)
                {
                    CSMsgResponse _mCsMsgResponse = new CSMsgResponse();
                    _mCsMsgResponse.Head = head;
                    _mCsMsgResponse.Body = body;
                    m_NetConnection.EnqueueRespondMsg(_mCsMsgResponse);
                }

                Int32 totalLen = headLen + bodyLen;

                // Shifts leftover bytes one at a time; when the buffer held exactly one packet,
                // the offset simply resets to 0.
                if (m_recBufOffset > totalLen)
                {
                    Int32 j = totalLen, k = 0;
                    while (j < m_recBufOffset)
                    {
                        m_recBuf[k] = m_recBuf[j];
                        j++;
                        k++;
                    }

                    m_recBufOffset -= totalLen;
                }
                else
                {
                    m_recBufOffset = 0;
                }
            } while (bSleep && !IsTerminateFlagSet());

        }
    }

    /// <summary>
    /// 数据发送线程
    /// </summary>
    class SenderThread : NetThread
    {
        const Int32 MaxPacketSize = 1024 * 256;//262144; //max packet size
        Byte[] buffer = new Byte[MaxPacketSize];

        List<CSMsgRequest> m_msgToSend;
        NetConnectionCSharp m_connectCSharp;
        public SenderThread(NetworkStream stream, List<CSMsgRequest> msgToSend, TcpClient client,NetConnectionCSharp netconnection)
            : base(stream)
        {
            m_msgToSend = msgToSend;
            m_connectCSharp = netconnection;
        }


        /// <summary>
        /// Takes the oldest request under the list lock, then serializes, ciphers and writes it
        /// outside the lock so SendMsg is not blocked during network I/O. Sleeps 15 ms only when
        /// the list was empty.
        /// </summary>
        protected override void Main()
        {
            while (!IsTerminateFlagSet())
            {
                bool bsleep = false;
                CSMsgRequest mCsMsgRequest = null;
                lock (m_msgToSend)
                {
                    if (m_msgToSend.Count > 0)
                    {
                        mCsMsgRequest = m_msgToSend[0];
                        m_msgToSend.RemoveAt(0);
                    }
                    else
                    {
                        bsleep = true;
                    }

                }
                if (mCsMsgRequest != null)
                {
                    MemoryStream stream = new MemoryStream();
                    ProtoBuf.Serializer.Serialize(stream, mCsMsgRequest.Body);
                    Int64 length = stream.Length;
                    try
                    {
                        byte[] buf = new byte[length];
                        stream.Position = 0;
                        stream.Read(buf, 0, buf.Length);

                        if (GS_CLIENT_ENCRYPT.Equals(1))
                        {
                            Cipher(ref buf, key);
                        }

                        Int32 bodyLen = buf.Length;
                        mCsMsgRequest.Head.PkgLength = (UInt32)bodyLen;
                        // Head fields go out in the order CSMsgHead.ToByte uses (body length,
                        // command id, sequence), and the body follows on the same stream.
                        Writer.Write((UInt32)buf.Length);
                        Writer.Write(mCsMsgRequest.Head.CmdID);
                        Writer.Write(mCsMsgRequest.Head.MsgSeq);

                        NetStream.Write(buf, 0, bodyLen);
                        NetStream.Flush();//立即发送
                    }
                    catch (IOException ex)
                    {
                        // Only IOException is caught here; the request was already removed from
                        // the list, so it is not retried.
                        Debugger.LogError("CNetSys:SenderThread, Main: " + ex.Message);

                        Debugger.LogError("CNetSys:SenderThread, Main: " + ex.StackTrace);

                        Debugger.LogError("CNetSys:SenderThread, Main: " + (ex.InnerException != null ? ex.InnerException.Message : ""));
                    }
                }
                if (bsleep)
                {
                    Thread.Sleep(15);
                }

            }
        }
    }

}
