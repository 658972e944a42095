using System;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Address helpers for connecting to the game server.
/// </summary>
public static class Network
{
    /// <summary>
    /// The address to connect to for a host name or address, and its family: the host's IPv4
    /// address when it has one, else its first (IPv6) address.
    /// </summary>
    /// <param name="serverIp">Host name or address.</param>
    /// <param name="newServerIp">Address to connect to.</param>
    /// <param name="family">Family of that address, for the socket.</param>
    public static void GetIPType(string serverIp, out string newServerIp, out AddressFamily family)
    {
        IPAddress[] addresses = Dns.GetHostAddresses(serverIp);
        IPAddress address = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork);
        if (address == null)
        {
            address = addresses[0];
        }
        newServerIp = address.ToString();
        family = address.AddressFamily;
    }
}
