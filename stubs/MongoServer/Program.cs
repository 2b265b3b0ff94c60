// Stands in for a MongoDB server (mongod) for 039's fingerprint store: MongoServer.exe [address] [port], by default
// 127.0.0.1 27017; it runs until stopped.
using System;
using System.Net;
using System.Threading;

namespace MongoServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            int port = args.Length > 1 ? int.Parse(args[1]) : 27017;
            using (var server = new Server(address, port))
            {
                Console.WriteLine("MongoDB stand-in listening on " + server.EndPoint);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
