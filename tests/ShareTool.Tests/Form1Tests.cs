using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Google.Apis.Drive.v3;
using Xunit;

namespace ShareTool.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void SignInShowsTheAccountAndSignOutForgetsIt()
        {
            using (var desk = new Desk())
            {
                desk.SignIn();
                Assert.Equal("Signed in as Ada (ada@example.org)", desk.Form.lblProfile.Text);
                Assert.True(Directory.Exists(desk.Folder));
                Assert.True(My.MySettings.Default.signedIn);
                Assert.Contains("A dedicated folder called 'DorleZa' has been created for you in Google Drive.", desk.Messages);

                desk.Call("btnSignOut_Click");
                Assert.Equal("Not Signed In", desk.Form.lblProfile.Text);
                Assert.False(Directory.Exists(GoogleSignIn.SignIn.DefaultTokenFolder));
                Assert.False(My.MySettings.Default.signedIn);
            }
        }

        [Fact]
        public void UploadReportsProgressPerChunkAndListsTheFile()
        {
            using (var desk = new Desk())
            {
                desk.SignIn();
                var percents = new List<int>();
                desk.Form.bgWorker.ProgressChanged += (s, e) => percents.Add(e.ProgressPercentage);
                string local = desk.MakeFile("report.bin", 600 * 1024);

                desk.Upload(local);

                // 600 KB goes in chunks of 256 KB: 0 at the start, then 256 and 512 KB sent, then all of it.
                Assert.Equal(new[] { 0, 43, 85, 100 }, percents);
                Assert.Equal(100, desk.Form.ProgressBar1.Value);
                Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(Path.Combine(desk.Folder, "report.bin")));
                ListViewItem item = desk.Form.ListView1.Items.Cast<ListViewItem>().Single();
                Assert.Equal("report.bin", item.Text);
                Assert.Equal("DorleZa/report.bin", item.Tag);
                Assert.Equal("600.0 KB", item.SubItems[2].Text);
                Assert.Contains("File upload complete!", desk.Messages);
            }
        }

        [Fact]
        public void ShareLinkLetsAnyoneReadTheFile()
        {
            using (var desk = new Desk())
            {
                desk.SignIn();
                desk.Upload(desk.MakeFile("notes.txt", 10));

                object link = desk.Call("GetShareUrl", "DorleZa/notes.txt");

                Assert.Equal(new Uri(Path.Combine(desk.Folder, "notes.txt")).AbsoluteUri, link);
                Assert.Equal("DorleZa/notes.txt\tanyoneWithLink\tanyone\treader", File.ReadAllLines(Path.Combine(desk.Drive, ".localdrive", "permissions.tsv")).Single());
            }
        }

        [Fact]
        public void CopyUrlPutsTheSelectedFilesLinkOnTheClipboard()
        {
            using (var desk = new Desk())
            {
                desk.SignIn();
                desk.Upload(desk.MakeFile("notes.txt", 10));
                desk.Call("btnCopyURL_Click");
                Assert.Equal("No file selected", desk.Messages.Last());

                desk.Select("notes.txt");
                desk.Call("btnCopyURL_Click");

                Assert.Equal("Share link copied to clipboard!", desk.Messages.Last());
                Assert.Equal(new Uri(Path.Combine(desk.Folder, "notes.txt")).AbsoluteUri, Clipboard.GetText());
            }
        }

        [Fact]
        public void EmailSendsTheLinkThroughTheMailServer()
        {
            using (var desk = new Desk())
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                My.MySettings.Default["smtpPort"] = ((IPEndPoint)listener.LocalEndpoint).Port;
                Task<string> dialogue = Smtp(listener);
                desk.SignIn();
                desk.Upload(desk.MakeFile("notes.txt", 10));
                desk.Select("notes.txt");
                desk.OnMail = mail =>
                {
                    mail.txtTo.Text = "bob@example.org";
                    mail.btnSend.PerformClick();
                };

                desk.Call("btnSendEmail_Click");

                Desk.Pump(() => dialogue.IsCompleted);
#pragma warning disable xUnit1031 // the listener has finished: nothing blocks
                string log = dialogue.Result.Replace("=\r\n", "");
#pragma warning restore xUnit1031
                Assert.Contains("RCPT TO:<bob@example.org>", log);
                Assert.Contains("Subject: Ada Lovelace shared a file with you", log);
                Assert.Contains(new Uri(Path.Combine(desk.Folder, "notes.txt")).AbsoluteUri, log);
                Assert.Equal("Email sent!", desk.Messages.Last());
                listener.Stop();
            }
        }

        [Fact]
        public void DeleteRemovesTheFileOnlyWhenConfirmed()
        {
            using (var desk = new Desk())
            {
                desk.SignIn();
                desk.Upload(desk.MakeFile("old.txt", 10));
                desk.Select("old.txt");

                desk.Replies.Enqueue(DialogResult.No);
                desk.Call("btnDeleteFile_Click");
                Assert.True(File.Exists(Path.Combine(desk.Folder, "old.txt")));

                desk.Replies.Enqueue(DialogResult.Yes);
                desk.Call("btnDeleteFile_Click");
                Assert.False(File.Exists(Path.Combine(desk.Folder, "old.txt")));
                Assert.Equal("File deleted successfully!", desk.Messages.Last());
                Assert.Empty(desk.Form.ListView1.Items);
            }
        }

        [Fact]
        public void QuotaCountsTheFilesInTheDrive()
        {
            using (var desk = new Desk())
            {
                DriveService.QuotaLimit = 5L << 30;
                desk.SignIn();
                // A 1.5 GB file (sparse, so it takes no disk), put in the folder beside the app's uploads.
                using (var big = File.Create(Path.Combine(desk.Folder, "big.iso")))
                    big.SetLength(1610612736);

                desk.Call("btnGetStorageInfo_Click");
                Assert.Equal("Used Space: 1.50 GB, Total Space: 5.00 GB, Used: 30.00%", desk.Messages.Last());

                // The listed size is rounded at each step of 1024: 1.5 GB shows as 2.0 GB.
                desk.Call("btnRefresh_Click");
                Assert.Equal("2.0 GB", desk.Form.ListView1.Items[0].SubItems[2].Text);
            }
        }

        [Fact]
        public void WithoutSignInTheJobsOnlyWarn()
        {
            using (var desk = new Desk())
            {
                desk.Call("btnRefresh_Click");
                desk.Form.txtFilePath.Text = Path.Combine(desk.Dir, "missing.txt");
                desk.Call("btnUpload_Click");
                Assert.Equal("", desk.Form.GetDriveStorageInfo());
                Assert.Equal(new[] { "Drive Service not initialized. Please sign in first.", "File does not exist" }, desk.Messages);
            }
        }

        // A one-connection SMTP listener on 127.0.0.1 that records the whole dialogue.
        private static Task<string> Smtp(TcpListener listener)
        {
            return Task.Run(() =>
            {
                var log = new StringBuilder();
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 test");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        log.Append(line).Append("\r\n");
                        string command = line.ToUpperInvariant();
                        if (command.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 go");
                            while ((line = reader.ReadLine()) != null && line != ".")
                                log.Append(line).Append("\r\n");
                            writer.WriteLine("250 queued");
                        }
                        else if (command.StartsWith("QUIT"))
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                        {
                            writer.WriteLine("250 ok");
                        }
                    }
                }
                return log.ToString();
            });
        }
    }
}
