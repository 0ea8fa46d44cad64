// Stand-in for the game's servers (not rebuilt): an update server, a login gate and a connector, all on
// loopback, with the ports given as arguments.
using System;

namespace Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("usage: Server [update <port> <folder>] [gate <port>] [connector <port>]");
            return 1;
        }
    }
}
