using System;
using System.IO;
using System.Text;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// CNetThread.
/// </summary>
public class NetThread
{
    /// <summary>
    /// The m_thread.
    /// </summary>
    private Thread m_thread;
    /// <summary>
    /// The m_terminate flag.
    /// </summary>
    private bool m_terminateFlag;
    /// <summary>
    /// Guards m_terminateFlag, which one thread sets while another reads it.
    /// </summary>
    private object m_terminateFlagMutex;
    private NetworkStream m_netStream;
    private BinaryWriter m_writer;

    /// <summary>
    /// Run this instance.
    /// </summary>
    public void Run()
    {
        // Passes this to the static ThreadProc. A Thread can start only once, so a second Run
        // throws ThreadStateException.
        m_thread.Start(this);
    }

    /// <summary>
    /// Threads the proc.
    /// </summary>
    /// <param name="obj">Object.</param>
    protected static void ThreadProc(object obj)
    {
        NetThread netThread = (NetThread)obj;
        // Runs the subclass's Main on the new thread, and the thread ends when Main returns.
        netThread.Main();
    }

    /// <summary>
    /// Main this instance.
    /// </summary>
    protected virtual void Main()
    {
    }

    /// <summary>
    /// Waits the termination.
    /// </summary>
    public void WaitTermination()
    {
        // Blocks until Main returns, so call SetTerminateFlag first if Main loops on
        // IsTerminateFlagSet.
        m_thread.Join();
    }

    /// <summary>
    /// Sets the terminate flag.
    /// </summary>
    public void SetTerminateFlag()
    {
        lock (m_terminateFlagMutex)
        {
            m_terminateFlag = true;
        }
    }

    /// <summary>
    /// Determines whether the terminate flag is set.
    /// </summary>
    /// <returns><c>true</c> if the terminate flag is set; otherwise, <c>false</c>.</returns>
    protected bool IsTerminateFlagSet()
    {
        bool result;
        lock (m_terminateFlagMutex)
        {
            result = m_terminateFlag;
        }
        return result;
    }

    protected int GS_CLIENT_ENCRYPT = 1;
    protected string key = "This is a key";

    /// <summary>
    /// Initializes a new instance of the <see cref="NetThread"/> class.
    /// </summary>
    /// <param name="stream">Stream.</param>
    public NetThread(NetworkStream stream)
    {
        m_netStream = stream;
        // The writer wraps the same stream that NetStream exposes.
        m_writer = new BinaryWriter(stream);
        m_thread = new Thread(new ParameterizedThreadStart(ThreadProc));
        m_terminateFlag = false;
        m_terminateFlagMutex = new object();
    }

    /// <summary>
    /// Gets the net stream.
    /// </summary>
    /// <value>The net stream.</value>
    protected NetworkStream NetStream
    {
        get
        {
            return m_netStream;
        }
    }

    /// <summary>
    /// Gets the writer.
    /// </summary>
    /// <value>The writer.</value>
    protected BinaryWriter Writer
    {
        get
        {
            return m_writer;
        }
    }

    /// <summary>
    /// Ciphers the specified bytes and skey.
    /// </summary>
    /// <param name="bytes">Bytes.</param>
    /// <param name="skey">Skey.</param>
    public static void Cipher(ref byte[] bytes, string skey)
    {
        // The key needs at least one byte. An empty string makes key.GetLength(0) zero, and i % 0
        // throws DivideByZeroException.
        byte[] key = Encoding.ASCII.GetBytes(skey);

        byte[] S = new byte[256];
        byte[] K = new byte[256];
        byte temp;
        int i, j = 0;
        for (i = 0; i < 256; i++)
        {
            S[i] = (byte)i;
            K[i] = key[i % key.GetLength(0)];
        }
        j = 0;
        for (i = 0; i < 256; i++)
        {
            j = (j + S[i] + K[i]) % 256;
            temp = S[i];
            S[i] = S[j];
            S[j] = temp;
        }

        i = j = 0;
        // Encrypts in place by XOR with a keystream built from the key, so running it again with
        // the same key restores the input. An empty array is left unchanged.
        for (int x = 0; x < bytes.GetLength(0); x++)
        {
            i = (i + 1) % 256;
            j = (j + S[i]) % 256;
            temp = S[i];
            S[i] = S[j];
            S[j] = temp;
            int t = (S[i] + S[j]) % 256;
            bytes[x] ^= S[t];
        }
    }
}
