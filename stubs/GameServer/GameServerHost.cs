// Stand-in for the game's server (the game server the client signs in to, keeps its clock by and
// asks for pay orders). It listens on 127.0.0.1 and speaks the client's framing: a 12-byte head
// (uint body length, int command id, uint sequence, little-endian) and a protobuf body ciphered
// with the client's key. It answers Hello with its clock, AccountLogin with a player named after the
// account, and Pay with the order of the requested product. Several clients at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using csproto;

public class GameServerHost
{
    #region 常量

    /// <summary>
    /// The key the client ciphers bodies with (NetThread).
    /// </summary>
    const string CipherKey = "This is a key";
    const int HeadLength = 12;

    /// <summary>
    /// Result of a pay reply that carries an order (PayBase takes 1 as success).
    /// </summary>
    const uint PayOrderMade = 1;
    const uint PayNoProduct = 2;

    #endregion

    #region 属性

    TcpListener m_listener;
    Thread m_acceptThread;
    readonly List<TcpClient> m_clients = new List<TcpClient>();
    volatile bool m_running;
    int m_orderCount;

    /// <summary>
    /// The port listened on (the one picked by the system when Start was given 0).
    /// </summary>
    public int Port { get; private set; }

    /// <summary>
    /// Added to the real UTC clock for the time the server tells in Hello replies.
    /// </summary>
    public TimeSpan ClockOffset { get; set; }

    /// <summary>
    /// The server's clock in Unix seconds (UTC).
    /// </summary>
    public uint ServerTime
    {
        get { return (uint)DateTimeOffset.UtcNow.Add(ClockOffset).ToUnixTimeSeconds(); }
    }

    #endregion

    #region 启动

    /// <summary>
    /// The first server's port in the server list setting (Resources/Config/ServerList.json beside
    /// the program).
    /// </summary>
    public static int ConfiguredPort()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", "ServerList.json");
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
        {
            JsonElement server = doc.RootElement.GetProperty("Zones")[0].GetProperty("Servers")[0];
            return int.Parse(server.GetProperty("Port").GetString());
        }
    }

    /// <summary>
    /// Listens on 127.0.0.1 at the port (0: any free port) and accepts clients on a thread.
    /// </summary>
    public void Start(int port)
    {
        m_listener = new TcpListener(IPAddress.Loopback, port);
        m_listener.Start();
        Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
        m_running = true;
        m_acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" };
        m_acceptThread.Start();
    }

    /// <summary>
    /// Stops listening and drops every client.
    /// </summary>
    public void Stop()
    {
        m_running = false;
        m_listener.Stop();
        m_acceptThread.Join();
        DropClients();
    }

    /// <summary>
    /// Resets every connected client's link, as a server that goes away does; it keeps listening.
    /// </summary>
    public void DropClients()
    {
        lock (m_clients)
        {
            foreach (TcpClient client in m_clients)
            {
                client.Client.LingerState = new LingerOption(true, 0);
                client.Close();
            }
            m_clients.Clear();
        }
    }

    void AcceptLoop()
    {
        while (m_running)
        {
            TcpClient client;
            try
            {
                client = m_listener.AcceptTcpClient();
            }
            catch (SocketException)
            {
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            client.NoDelay = true;
            lock (m_clients)
            {
                m_clients.Add(client);
            }
            new Thread(() => Serve(client)) { IsBackground = true, Name = "GameServer client" }.Start();
        }
    }

    #endregion

    #region 收发

    /// <summary>
    /// Reads framed requests and writes a reply to each until the link closes.
    /// </summary>
    void Serve(TcpClient client)
    {
        ClientSession session = new ClientSession();
        try
        {
            NetworkStream stream = client.GetStream();
            byte[] head = new byte[HeadLength];
            while (true)
            {
                stream.ReadExactly(head, 0, HeadLength);
                uint bodyLength = BitConverter.ToUInt32(head, 0);
                int cmdId = BitConverter.ToInt32(head, 4);
                uint seq = BitConverter.ToUInt32(head, 8);
                byte[] body = new byte[bodyLength];
                stream.ReadExactly(body, 0, body.Length);
                NetThread.Cipher(ref body, CipherKey);
                CSMsgReqBody request = ProtoBuf.Serializer.Deserialize<CSMsgReqBody>(new MemoryStream(body));

                int resId;
                CSMsgResBody reply = Answer(cmdId, request, session, out resId);
                if (reply == null)
                {
                    Console.WriteLine("[GameServer] unknown command {0}", cmdId);
                    continue;
                }
                stream.Write(Frame(reply, resId, seq));
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException)
        {
            // The client went away or was dropped.
        }
        catch (Exception e)
        {
            Console.WriteLine("[GameServer] dropping a client after a bad request: {0}", e.Message);
        }
        lock (m_clients)
        {
            m_clients.Remove(client);
        }
        client.Close();
    }

    /// <summary>
    /// Head and ciphered body of a reply; the head's command id is the reply's protocol id.
    /// </summary>
    public static byte[] Frame(CSMsgResBody reply, int resId, uint seq)
    {
        MemoryStream bodyStream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(bodyStream, reply);
        byte[] body = bodyStream.ToArray();
        NetThread.Cipher(ref body, CipherKey);
        MemoryStream frame = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(frame);
        writer.Write((uint)body.Length);
        writer.Write(resId);
        writer.Write(seq);
        writer.Write(body);
        return frame.ToArray();
    }

    #endregion

    #region 应答

    /// <summary>
    /// What the server remembers of one link: the player signed in on it.
    /// </summary>
    class ClientSession
    {
        public uint PlayerID;
    }

    CSMsgResBody Answer(int cmdId, CSMsgReqBody request, ClientSession session, out int resId)
    {
        CSMsgResBody reply = new CSMsgResBody();
        if (cmdId == CSProtoExtension.GetProtocolID(typeof(CSReqHello)))
        {
            resId = CSProtoExtension.GetProtocolID(typeof(CSResHello));
            reply.Hello = new CSResHello() { SvrTime = ServerTime };
        }
        else if (cmdId == CSProtoExtension.GetProtocolID(typeof(CSReqAccountLogin)))
        {
            resId = CSProtoExtension.GetProtocolID(typeof(CSResAccountLogin));
            session.PlayerID = PlayerID(request.AccLogin.U8Name);
            reply.AccLogin = new CSResAccountLogin()
            {
                Result = (uint)RESULT.SUCCESS,
                Player = new CSGamePlayer() { ID = session.PlayerID, Name = request.AccLogin.U8Name },
            };
            Console.WriteLine("[GameServer] login {0} -> player {1}", request.AccLogin.U8Name, session.PlayerID);
        }
        else if (cmdId == CSProtoExtension.GetProtocolID(typeof(CSReqPay)))
        {
            resId = CSProtoExtension.GetProtocolID(typeof(CSResPay));
            reply.Pay = PayOrder(request.Pay, session);
        }
        else
        {
            resId = 0;
            return null;
        }
        return reply;
    }

    /// <summary>
    /// An order for the requested product, with the signed-in player in its extension.
    /// </summary>
    CSResPay PayOrder(CSReqPay request, ClientSession session)
    {
        uint productId;
        if (!uint.TryParse(request.ProductID, out productId))
        {
            return new CSResPay() { Result = PayNoProduct };
        }
        int order = Interlocked.Increment(ref m_orderCount);
        return new CSResPay()
        {
            Result = PayOrderMade,
            Detail = new CSPayInfo()
            {
                ProductID = productId,
                OrderID = string.Format("{0:yyyyMMddHHmmss}{1:D6}", DateTime.UtcNow, order),
                Extension = string.Format("player={0};price={1}", session.PlayerID, request.ProductPrice),
            },
        };
    }

    /// <summary>
    /// A player id that stays the same for an account name (FNV-1a of its UTF-8 bytes).
    /// </summary>
    static uint PlayerID(string name)
    {
        uint hash = 2166136261;
        foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
        {
            hash = (hash ^ b) * 16777619;
        }
        return hash % 90000000 + 10000000;
    }

    #endregion
}
