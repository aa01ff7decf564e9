// Stand-in for the poker game server's entry point: listens on the port and sends each typed line to the clients.
using System;
using System.Threading;

namespace GameServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var server = new Server();
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 5090);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                server.Send_Line(line);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
