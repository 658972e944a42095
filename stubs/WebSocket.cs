// Stand-in for the Unity WebSocket wrapper (the WebSocket class run as a coroutine: Connect, Send,
// Recv, IsConnection, Close). It hands on to System.Net.WebSockets.ClientWebSocket: Connect waits
// frame by frame for the handshake, received binary messages are queued for Recv, sends are sent
// whole, and the callback is told whether the connection was made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

public class WebSocket
{
    readonly Uri m_url;
    readonly Action<bool, string> m_callback;
    readonly Queue<byte[]> m_messages = new Queue<byte[]>();
    readonly object m_sendLock = new object();
    ClientWebSocket m_socket;
    volatile bool m_isConnected;

    public WebSocket(Uri url, Action<bool, string> callback)
    {
        m_url = url;
        m_callback = callback;
    }

    /// <summary>
    /// Connects, one frame at a time, then calls back with the outcome and starts receiving.
    /// </summary>
    public IEnumerator Connect()
    {
        m_socket = new ClientWebSocket();
        Task connect = m_socket.ConnectAsync(m_url, CancellationToken.None);
        while (!connect.IsCompleted)
        {
            yield return null;
        }
        if (connect.IsFaulted || connect.IsCanceled)
        {
            string error = connect.Exception != null ? connect.Exception.GetBaseException().Message : "connect canceled";
            if (m_callback != null)
            {
                m_callback(false, error);
            }
            yield break;
        }
        m_isConnected = true;
        if (m_callback != null)
        {
            m_callback(true, null);
        }
        Task.Run(ReceiveLoop);
    }

    /// <summary>
    /// Sends one binary message; a failed send marks the connection closed.
    /// </summary>
    public void Send(byte[] buffer)
    {
        try
        {
            lock (m_sendLock)
            {
                m_socket.SendAsync(new ArraySegment<byte>(buffer), WebSocketMessageType.Binary, true, CancellationToken.None).GetAwaiter().GetResult();
            }
        }
        catch (Exception)
        {
            m_isConnected = false;
        }
    }

    /// <summary>
    /// The oldest received message, or null when none is waiting.
    /// </summary>
    public byte[] Recv()
    {
        lock (m_messages)
        {
            return m_messages.Count > 0 ? m_messages.Dequeue() : null;
        }
    }

    public bool IsConnection()
    {
        return m_isConnected;
    }

    public void Close()
    {
        m_isConnected = false;
        if (m_socket == null)
        {
            return;
        }
        try
        {
            m_socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(1000);
        }
        catch (Exception)
        {
        }
        m_socket.Dispose();
    }

    async Task ReceiveLoop()
    {
        byte[] chunk = new byte[8192];
        MemoryStream message = new MemoryStream();
        try
        {
            while (m_isConnected)
            {
                WebSocketReceiveResult result = await m_socket.ReceiveAsync(new ArraySegment<byte>(chunk), CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    break;
                }
                message.Write(chunk, 0, result.Count);
                if (result.EndOfMessage)
                {
                    lock (m_messages)
                    {
                        m_messages.Enqueue(message.ToArray());
                    }
                    message.SetLength(0);
                }
            }
        }
        catch (Exception)
        {
        }
        m_isConnected = false;
    }
}
