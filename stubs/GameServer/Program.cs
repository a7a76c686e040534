// Console start of the game server stand-in: `GameServer <port>` serves http://127.0.0.1:<port>/ until Ctrl+C.
using System;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: GameServer <port>");
                return 2;
            }

            var server = new GameServer { Log = Console.WriteLine };
            server.Start(port);
            Console.WriteLine($"Game server stand-in listening on {server.Url}");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.Wait();
            server.Stop();
            return 0;
        }
    }
}
