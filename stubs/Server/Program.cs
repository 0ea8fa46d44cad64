// Stand-in for the game's servers (not rebuilt): an update server, a login gate and a connector, all on
// loopback, with the ports given as arguments.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Server
{
    public static class Program
    {
        // Arguments, in any combination: update <port> <folder> | gate <port> <connectorPort> | connector <port>
        public static int Main(string[] args)
        {
            int started = 0;
            int gatePort = 0;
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
                    case "gate":
                        gatePort = int.Parse(args[i + 1]);
                        new GateServer(gatePort, int.Parse(args[i + 2])).Start();
                        i += 2;
                        started++;
                        break;
                    case "connector":
                        new Connector(int.Parse(args[++i])).Start();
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
            int update = Array.IndexOf(args, "update");
            if (update >= 0 && gatePort > 0)
            {
                WriteServerList(args[update + 2], gatePort);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        // The game's server list in folder: server.txt naming the gate on loopback, and servermd5.txt with
        // its md5 and the newest client version.
        public static void WriteServerList(string folder, int gatePort)
        {
            string list = "[Server]\nNum=1\n[Server1]\nID=1\nNAME=Local\nIP=127.0.0.1\nPORT=" + gatePort + "\nPRIOR=1\nSTATE=0\nOPEN=1\n";
            File.WriteAllText(Path.Combine(folder, "server.txt"), list);
            string md5 = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(list)));
            File.WriteAllText(Path.Combine(folder, "servermd5.txt"), md5 + "," + GateServer.LatestVersion);
        }
    }
}
