// Stands in for the update web server of DrabeNex.ClientUpdate: `UpdateServer.exe <folder> [prefix]`.
using System;

namespace UpdateServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe <folder> [http://127.0.0.1:8090/]");
                return 1;
            }
            string prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8090/";
            using (FolderServer server = new FolderServer(args[0], prefix))
            {
                server.Start();
                Console.WriteLine("serving " + args[0] + " on " + prefix);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            return 0;
        }
    }
}
