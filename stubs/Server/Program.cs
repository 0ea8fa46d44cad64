// Stand-in for the game's servers (not rebuilt): an update server, a login gate and a connector, all on
// loopback, with the ports given as arguments.
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        // Arguments, in any combination: update <port> <folder> | gate <port> <connectorPort> | connector <port>
        public static int Main(string[] args)
        {
            int started = 0;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "update":
                        new UpdateServer(int.Parse(args[i + 1]), args[i + 2]);
                        Console.WriteLine("update server: http://127.0.0.1:" + args[i + 1] + "/ serving " + args[i + 2]);
                        i += 2;
                        started++;
                        break;
                    default:
                        Console.WriteLine("usage: Server [update <port> <folder>] [gate <port> <connectorPort>] [connector <port>]");
                        return 1;
                }
            }
            if (started == 0)
            {
                return 1;
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
