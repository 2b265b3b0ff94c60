// Stands in for the call server: runs Server until Enter is pressed or the process is ended.
// Usage: CallServer.exe [address=127.0.0.1] [first call port=20000]
using System;
using System.Net;
using System.Threading;

namespace CallServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            int first = args.Length > 1 ? int.Parse(args[1]) : 20000;
            using (var server = new Server(address, first))
            {
                server.Start();
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
