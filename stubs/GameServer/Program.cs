// Stand-in for the game's server, as a console program: `dotnet run --project stubs/GameServer
// [port]` listens on 127.0.0.1 at the first server's port of the server list setting
// (Resources/Config/ServerList.json), or at the port given, until Ctrl+C.
using System;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : GameServerHost.ConfiguredPort();
        GameServerHost host = new GameServerHost();
        host.Start(port);
        Console.WriteLine("Game server stand-in listening on 127.0.0.1:{0} (Ctrl+C to stop)", host.Port);

        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            stop.Set();
        };
        stop.WaitOne();
        host.Stop();
        Console.WriteLine("Game server stand-in stopped");
        return 0;
    }
}
