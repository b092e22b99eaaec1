// Stand-in for the analysis server that part 002's TcpConnection talks to: started as
// "mono JalvoNixServer.exe <port>", it listens on net.tcp://127.0.0.1:<port>/ until the process ends.
using System;
using System.Threading;

namespace JalvoNixServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: JalvoNixServer.exe <port>");
                return 2;
            }
            using (var server = new ServerHost(port))
            {
                Sdk.SdkServices.Register(server);
                server.Open();
                Console.WriteLine("JalvoNixServer listening on {0}", server.Address);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
