// Stand-in for the game's servers, run alone: dotnet run --project stubs/GameServer [port] [bundles folder]
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class GameServerMain
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "18080");
            string bundles = args.Length > 1 ? args[1] : Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Bundles");
            Server server = Server.Start(port, bundles);
            Console.WriteLine("Game server stand-in on " + server.BaseUrl + " (assets from " + bundles + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
