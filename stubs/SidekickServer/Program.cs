using System;
using System.Threading;

namespace SidekickServer
{
    public static class Program
    {
        /// <summary>SidekickServer.exe &lt;port&gt; &lt;dataFolder&gt;: serves until the process is ended.</summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: mono SidekickServer.exe <port> <dataFolder>");
                return 2;
            }
            int port = new Server(args[1]).Start(int.Parse(args[0]));
            Console.WriteLine("SidekickServer listening on 127.0.0.1:" + port + " with data from " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
