using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BravoTro.Tests
{
    internal static class Loopback
    {
        public static readonly IPAddress Ip = IPAddress.Loopback;

        // The call server's ports are fixed; another test process may hold them for a while.
        public static CallServer.Server StartServer(int firstport)
        {
            var sw = Stopwatch.StartNew();
            while (true)
            {
                var s = new CallServer.Server(Ip, firstport) { Log = _ => { } };
                try { s.Start(); return s; }
                catch (SocketException) when (sw.Elapsed < TimeSpan.FromMinutes(4)) { s.Dispose(); Thread.Sleep(500); }
            }
        }

        public static bool WaitFor(Func<bool> done, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
