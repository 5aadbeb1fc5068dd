// Stand-in for the Unity player: builds the game's scenes, runs its frames and feeds it the commands typed on
// standard input (screen, click, press, release, type, key, drag, touch, pause, wait, quit).
using System;
using System.Collections.Concurrent;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        var host = new PlayerHost();
        host.Boot();
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.Add("quit");
        }) { IsBackground = true }.Start();
        while (!host.Quit)
        {
            string command;
            if (lines.TryTake(out command, 0))
            {
                string output = host.Execute(command);
                if (output.Length > 0) Console.Write(output);
                Console.Out.Flush();
            }
            else host.RunFor(0.1f, true);
        }
        host.Stop();
        return 0;
    }
}
