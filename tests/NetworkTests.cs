using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using csproto;
using UnityEngine;
using Xunit;

/// <summary>
/// The game server link through NetSys in the Root state, against the server stand-in on loopback.
/// </summary>
[Collection("Game")]
public class NetworkTests : IDisposable
{
    readonly GameFixture m_game;
    readonly GameServerHost m_server = new GameServerHost();
    readonly List<int> m_status = new List<int>();
    bool m_serverStarted;

    public NetworkTests(GameFixture game)
    {
        m_game = game;
        m_game.SwitchTo(EGameStateType.Root);
    }

    public void Dispose()
    {
        GameSystem.NetSys.DisConnect(ENetConnectType.MainConnection);
        if (m_serverStarted)
        {
            m_server.Stop();
        }
    }

    void StartServer(int port)
    {
        m_server.Start(port);
        m_serverStarted = true;
    }

    /// <summary>Connects the main link and ticks until it is up.</summary>
    void Connect(int port)
    {
        m_status.Clear();
        GameSystem.NetSys.ConnectServer("127.0.0.1", port, status => m_status.Add(status));
        m_game.FramesUntil(() => m_status.Count > 0 && GameSystem.NetSys.IsConnected());
        Assert.Equal(new[] { (int)ConnectionStatus.ConnSuccess }, m_status);
    }

    static bool NearlyAt(DateTime expected)
    {
        return Math.Abs((GameTime.Now - expected).TotalSeconds) < 5;
    }

    [Fact]
    public void HelloReplySetsGameTimeToTheServerClock()
    {
        m_server.ClockOffset = TimeSpan.FromDays(3);
        StartServer(0);
        Connect(m_server.Port);
        Assert.False(NearlyAt(DateTime.Now.AddDays(3)));

        GameSystem.NetSys.SendHeartBeat();
        m_game.FramesUntil(() => NearlyAt(DateTime.Now.AddDays(3)));

        // Back on the real clock, for the tests after this one.
        m_server.ClockOffset = TimeSpan.Zero;
        GameSystem.NetSys.SendHeartBeat();
        m_game.FramesUntil(() => NearlyAt(DateTime.Now));
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void NetScreenShowsTheDropAndTheReconnect()
    {
        UINet net = Ui.Screen<UINet>("UINet");
        net.m_tips = Ui.TitleTips(Ui.Panel(net));
        Ui.Activate(net);
        m_game.Frames(2);
        Assert.False(net.m_uiObj.activeSelf);

        StartServer(0);
        int port = m_server.Port;
        Connect(port);

        // The server goes away: the heartbeat finds the link down and the first retry is refused.
        m_server.Stop();
        m_serverStarted = false;
        List<string> tips = new List<string>();
        Seconds(net, tips, () => m_status.Count > 1);
        Assert.Equal((int)ConnectionStatus.ConnFailure, m_status[1]);
        Assert.Equal(new[] { "网络已断开", "正在重新连接" }, tips);
        Assert.True(net.m_uiObj.activeSelf);
        Assert.False(GameSystem.NetSys.IsConnected());

        // It comes back: the next retry, 10 s later, gets through.
        StartServer(port);
        Seconds(net, tips, () => tips.Contains("连接服务器成功"));
        Assert.Equal(new[] { "网络已断开", "正在重新连接", "连接服务器成功" }, tips);
        Assert.Equal((int)ConnectionStatus.ReConnSuccess, m_status[m_status.Count - 1]);
        Assert.True(GameSystem.NetSys.IsConnected());

        UnityEngine.Object.Destroy(net.transform.root.gameObject);
        m_game.Frames(1);
        m_game.AssertNoExceptions();
    }

    /// <summary>
    /// Frames of one second (heartbeats and retries go by Time.time) until the condition holds,
    /// noting each new tip the Net screen shows.
    /// </summary>
    void Seconds(UINet net, List<string> tips, Func<bool> condition)
    {
        for (int i = 0; i < 60 && !condition(); i++)
        {
            EngineLoop.Tick(1f);
            Thread.Sleep(20);
            string tip = net.m_tips.Tips;
            if (net.m_tips.gameObject.activeSelf && (tips.Count == 0 || tips[tips.Count - 1] != tip))
            {
                tips.Add(tip);
            }
        }
        Assert.True(condition(), "not within 60 s; tips: " + string.Join(", ", tips));
    }

    [Fact]
    public void ReplyArrivingInTwoReadsIsReadWhole()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            GameSystem.NetSys.ConnectServer("127.0.0.1", port, null);
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                m_game.FramesUntil(() => GameSystem.NetSys.IsConnected());
                TimeSpan offset = GameTime.Now - DateTime.Now;
                NetworkStream stream = peer.GetStream();

                // A request sent with its own sequence goes out with that sequence.
                GameSystem.NetSys.SendMsg(new CSMsgReqBody(), 1, 77);
                m_game.Frames(2);
                byte[] head = new byte[12];
                peer.ReceiveTimeout = 5000;
                stream.ReadExactly(head, 0, head.Length);
                Assert.Equal(77u, BitConverter.ToUInt32(head, 8));
                int helloId = CSProtoExtension.GetProtocolID(typeof(CSResHello));
                byte[] frame = GameServerHost.Frame(Hello(DateTimeOffset.UtcNow.AddDays(5)), helloId, 1);

                // The head and half the body, then the rest once the client has read the first part.
                int first = 12 + (frame.Length - 12) / 2;
                stream.Write(frame, 0, first);
                Thread.Sleep(150);
                m_game.Frames(3);
                Assert.True(NearlyAt(DateTime.Now + offset));
                stream.Write(frame, first, frame.Length - first);
                m_game.FramesUntil(() => NearlyAt(DateTime.Now.AddDays(5)));

                // Two replies in one write are both read: the second puts the real clock back.
                byte[] ahead = GameServerHost.Frame(Hello(DateTimeOffset.UtcNow.AddDays(9)), helloId, 2);
                byte[] now = GameServerHost.Frame(Hello(DateTimeOffset.UtcNow), helloId, 3);
                byte[] both = new byte[ahead.Length + now.Length];
                Buffer.BlockCopy(ahead, 0, both, 0, ahead.Length);
                Buffer.BlockCopy(now, 0, both, ahead.Length, now.Length);
                stream.Write(both, 0, both.Length);
                m_game.FramesUntil(() => NearlyAt(DateTime.Now));

                // A reply whose body cannot be read (field 1 of wire type 7) is dropped, and the
                // reply after it is still read.
                byte[] bad = { 0x0F };
                NetThread.Cipher(ref bad, "This is a key");
                MemoryStream badFrame = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(badFrame);
                writer.Write((uint)bad.Length);
                writer.Write(helloId);
                writer.Write(4u);
                writer.Write(bad);
                writer.Write(GameServerHost.Frame(Hello(DateTimeOffset.UtcNow.AddDays(7)), helloId, 5));
                stream.Write(badFrame.ToArray());
                m_game.FramesUntil(() => NearlyAt(DateTime.Now.AddDays(7)));
                stream.Write(GameServerHost.Frame(Hello(DateTimeOffset.UtcNow), helloId, 6));
                m_game.FramesUntil(() => NearlyAt(DateTime.Now));
            }
        }
        finally
        {
            listener.Stop();
        }
        m_game.AssertNoExceptions();
    }

    static CSMsgResBody Hello(DateTimeOffset serverTime)
    {
        return new CSMsgResBody() { Hello = new CSResHello() { SvrTime = (uint)serverTime.ToUnixTimeSeconds() } };
    }
}
