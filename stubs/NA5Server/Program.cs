// Plain stand-in for the NA5 scanner appliance (the NA5Core server the client talks to): an HTTP
// listener on loopback answering the client's methods from in-memory data. It runs no scans and
// commands no other machine.
using System;

namespace NA5Server
{
    public static class Program
    {
        /// <summary>mono NA5Server.exe [port]: listens on http://127.0.0.1:port/ (6666 by default).</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : Server.DefaultPort;
            using (var server = new Server(port))
            {
                server.Start();
                Console.WriteLine("NA5 server stand-in listening on http://127.0.0.1:{0}/ (user admin, password {1}); Enter stops it.", port, Server.AdminPassword);
                Console.ReadLine();
            }
        }
    }
}
