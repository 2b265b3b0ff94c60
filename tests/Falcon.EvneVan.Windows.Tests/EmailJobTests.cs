using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Persistance;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>
    /// Mail jobs (File → Export → To Email, Help → Report Issue): the sender always asks for TLS, so the
    /// mail goes to a listener on 127.0.0.1 that speaks STARTTLS with a certificate made for the test
    /// (openssl; Mono has no CertificateRequest), trusted by the test alone. Host and port come from the
    /// user's e-mail settings, for Report Issue from the IssueReportServer setting (App.config).
    /// </summary>
    public class EmailJobTests
    {
        [Fact]
        public void ToEmailSendsTheJobFilesOverStartTls()
        {
            using (var smtp = new StartTlsListener())
            {
                var mail = FalconApp.Resolve<IUserSettingManager>().Settings.SendEmailSettings;
                mail.EmailAddress = "surveyor@test.invalid";
                mail.UserName = "surveyor";
                mail.SMTPServer = "127.0.0.1";
                mail.Port = smtp.Port;
                FalconApp.Perform("New Job");
                var page = FalconApp.Resolve<IManageCurrentPage>();
                page.UpdateJob(() => { page.AddItem(new CADLine(new CADPoint(0, 0, 0), new CADPoint(2, 0, 0))); return new UpdateJobResult(true, true); });
                var op = FalconApp.FullScreen(() => FalconApp.Activity("To Email", "ExportActivity").Perform()).Single();
                var view = (Control)op.GetView();
                FalconApp.Find<TextBox>(view, "ToET").Text = "office@test.invalid";
                FalconApp.Find<TextBox>(view, "SubjectET").Text = "Job files";

                FalconApp.Answer(f => FalconApp.Click(f, "OK"));   // the status message box
                smtp.Trusted(() => FalconApp.Finish());

                Assert.Equal("Job successfully emailed.", FalconApp.Resolve<IProvideStatus>().GetStatusAttributes().Status);
                Assert.True(smtp.Received.IsSet);
                Assert.True(smtp.WentSecure);
                Assert.Contains("Subject: Job files", smtp.Message);
                Assert.Contains("RCPT TO:<office@test.invalid>", smtp.Commands);
                Assert.Contains(".dxf", smtp.Message);
            }
        }

        [Fact]
        public void ReportIssueMailsTheNotesToTheIssueServer()
        {
            using (var smtp = new StartTlsListener(22225))
            {
                FalconApp.Perform("Report Issue");
                FalconApp.SideBar<TextBox>("Name").Text = "Ada";
                FalconApp.SideBar<TextBox>("EmailAddress").Text = "ada@test.invalid";
                FalconApp.SideBar<TextBox>("Notes").Text = "The fillet left a gap.";
                FalconApp.Answer(f => FalconApp.Click(f, "OK"));   // "Issue Sent"
                smtp.Trusted(() => FalconApp.Press("Report Issue"));

                Assert.True(smtp.Received.IsSet);
                Assert.Contains("RCPT TO:<developer@mail.example>", smtp.Commands);
                Assert.Contains("The fillet left a gap.", smtp.Message);
                Assert.Equal("Issue reported.", FalconApp.Resolve<IProvideStatus>().GetStatusAttributes().Status);
            }
        }

        /// <summary>An SMTP listener that takes one message, switching to TLS on STARTTLS.</summary>
        private sealed class StartTlsListener : IDisposable
        {
            private readonly TcpListener _listener;
            private readonly Thread _thread;
            public readonly X509Certificate2 Certificate = MakeCertificate();
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();
            public readonly List<string> Commands = new List<string>();
            public string Message = "";
            public bool WentSecure;
            public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

            public StartTlsListener(int port = 0)
            {
                _listener = new TcpListener(IPAddress.Loopback, port);
                _listener.Start();
                _thread = new Thread(Serve) { IsBackground = true };
                _thread.Start();
            }

            private void Serve()
            {
                try
                {
                    using (var client = _listener.AcceptTcpClient())
                    {
                        Stream stream = client.GetStream();
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                        writer.WriteLine("220 localhost");
                        var data = new StringBuilder();
                        bool inData = false;
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (inData)
                            {
                                if (line != ".") { data.AppendLine(line); continue; }
                                inData = false;
                                Message = data.ToString();
                                writer.WriteLine("250 queued");
                                Received.Set();
                                continue;
                            }
                            Commands.Add(line);
                            switch (line.Split(' ')[0].ToUpperInvariant())
                            {
                                case "EHLO": writer.WriteLine(WentSecure ? "250 localhost" : "250-localhost\r\n250 STARTTLS"); break;
                                case "STARTTLS":
                                    writer.WriteLine("220 ready");
                                    var ssl = new SslStream(stream);
                                    ssl.AuthenticateAsServer(Certificate);
                                    stream = ssl;
                                    WentSecure = true;
                                    reader = new StreamReader(stream, Encoding.ASCII);
                                    writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                                    break;
                                case "DATA": inData = true; writer.WriteLine("354 go ahead"); break;
                                case "QUIT": writer.WriteLine("221 bye"); return;
                                default: writer.WriteLine("250 ok"); break;
                            }
                        }
                    }
                }
                catch (Exception) when (!Received.IsSet)
                {
                    // a failed handshake leaves Received unset, which the test reports
                }
            }

            private static X509Certificate2 MakeCertificate()
            {
                var dir = FalconApp.TempFile("smtp-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                OpenSsl($"req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -keyout {dir}/key.pem -out {dir}/cert.pem", dir);
                OpenSsl($"pkcs12 -export -legacy -in {dir}/cert.pem -inkey {dir}/key.pem -out {dir}/cert.pfx -passout pass:test", dir);
                return new X509Certificate2(File.ReadAllBytes(Path.Combine(dir, "cert.pfx")), "test");
            }

            private static void OpenSsl(string arguments, string dir)
            {
                using (var p = Process.Start(new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true, WorkingDirectory = dir }))
                {
                    p.StandardError.ReadToEnd();
                    p.WaitForExit();
                }
            }

            /// <summary>Sends with the listener's certificate trusted, by this test alone.</summary>
            public void Trusted(Action send)
            {
                ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => c.GetCertHashString() == Certificate.GetCertHashString();
                try
                {
                    send();
                }
                finally
                {
                    ServicePointManager.ServerCertificateValidationCallback = null;
                }
            }

            public void Dispose() => _listener.Stop();
        }
    }
}
