/// <summary>
/// Hands out TCP connections, a new NetConnectionCSharp on every call.
/// </summary>
public class NetConnectionFactory : Singleton<NetConnectionFactory>
{
    public NetConnectionBase CreateConnection()
    {
        return new NetConnectionCSharp();
    }
}
