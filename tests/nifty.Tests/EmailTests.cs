using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using nifty;
using Xunit;

namespace nifty.Tests
{
    public class EmailTests
    {
        // A one-connection SMTP listener on 127.0.0.1 that records the whole dialogue.
        private static Task<string> Listen(TcpListener l)
        {
            return Task.Run(() =>
            {
                var log = new StringBuilder();
                l.Server.ReceiveTimeout = 10000;
                using (var c = l.AcceptTcpClient())
                {
                    c.ReceiveTimeout = 10000;
                    var s = c.GetStream();
                    var r = new StreamReader(s, Encoding.ASCII);
                    var w = new StreamWriter(s, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    w.WriteLine("220 test");
                    string line;
                    while ((line = r.ReadLine()) != null)
                    {
                        log.AppendLine(line);
                        string cmd = line.ToUpperInvariant();
                        if (cmd.StartsWith("EHLO") || cmd.StartsWith("HELO")) w.WriteLine("250 test");
                        else if (cmd.StartsWith("DATA"))
                        {
                            w.WriteLine("354 go");
                            while ((line = r.ReadLine()) != null && line != ".") log.AppendLine(line);
                            w.WriteLine("250 queued");
                        }
                        else if (cmd.StartsWith("QUIT")) { w.WriteLine("221 bye"); break; }
                        else w.WriteLine("250 ok");
                    }
                }
                return log.ToString();
            });
        }

        private static string Send(string attachment)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            try
            {
                email.smtphost = "127.0.0.1";
                email.smtpport = ((IPEndPoint)l.LocalEndpoint).Port;
                email.smtpssl = false;
                var got = Listen(l);
                new email().sendmail("ignored@here", "boss@example.com", "crew@example.com", "Shift report", "All quiet", false, attachment);
                Assert.True(got.Wait(15000));
                return got.Result;
            }
            finally { l.Stop(); }
        }

        [Fact]
        public void SendsTheMailWithItsAttachment()
        {
            string file = Path.Combine(Path.GetTempPath(), "shift-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "log");
            string log = Send(file);
            File.Delete(file);
            Assert.Contains("MAIL FROM:<reports@mailhost.example>", log);
            Assert.Contains("RCPT TO:<crew@example.com>", log);
            Assert.Contains("Reply-To: boss@example.com", log);
            Assert.Contains("Subject: Shift report", log);
            Assert.Contains("All quiet", log);
            Assert.Contains(Path.GetFileName(file), log);
        }

        [Fact]
        public void ABlankAttachmentPathSendsWithoutOneAndNoServerIsNoError()
        {
            string log = Send("  ");
            Assert.Contains("Subject: Shift report", log);
            Assert.DoesNotContain("filename", log);
            email.smtpport = 1;
            new email().sendmail("", "boss@example.com", "crew@example.com", "s", "b", true, null);
        }
    }
}
