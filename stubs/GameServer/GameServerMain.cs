// Stand-in for the game's servers, run alone: dotnet run --project stubs/GameServer [port] [bundles folder]
// Reads the operator's commands on standard input, one a line (Server.Command), and answers each on standard output;
// the end of input leaves it serving.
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
            Console.Out.Flush();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string answer = server.Command(line);
                if (answer.Length > 0) Console.WriteLine(answer);
                Console.Out.Flush();
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
