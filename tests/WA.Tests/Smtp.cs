using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace WA.Tests
{
    /// <summary>A one-message SMTP listener of the test's own on 127.0.0.1; Mail holds the whole dialogue.</summary>
    internal sealed class Smtp
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly Task<string> Mail;

        public Smtp()
        {
            listener.Start();
            Mail = Task.Run(() =>
            {
                var log = new StringBuilder();
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        client.ReceiveTimeout = 20000;
                        var reader = new StreamReader(client.GetStream(), System.Text.Encoding.ASCII);
                        var writer = new StreamWriter(client.GetStream(), System.Text.Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                        writer.WriteLine("220 test");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            log.AppendLine(line);
                            string command = line.ToUpperInvariant();
                            if (command.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 go");
                                while ((line = reader.ReadLine()) != null && line != ".")
                                    log.AppendLine(line);
                                writer.WriteLine("250 queued");
                            }
                            else if (command.StartsWith("QUIT"))
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            else
                                writer.WriteLine("250 ok");
                        }
                    }
                }
                finally
                {
                    listener.Stop();
                }
                return log.ToString();
            });
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>The settings file lines that point the program's e-mail at this listener.</summary>
        public string[] Settings => new[]
        {
            "[Email]", "SMTPServer=127.0.0.1", "SMTPPort=" + Port, "FromAddress=office@gracechapel.example"
        };
    }
}
