using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DrabeNex.ClientUpdate.Contracts;
using DrabeNex.ClientUpdate.Utility;
using ICSharpCode.SharpZipLib.Zip;
using UpdateServer;
using Xunit;

namespace DrabeNex.ClientUpdate.Tests
{
    /// <summary>
    /// The updater's jobs through its own classes, against the stand-in update server on 127.0.0.1.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "cu-" + Guid.NewGuid().ToString("N"));
        private readonly string client;
        private readonly string served;
        private readonly FolderServer server;
        private readonly Pump pump = new Pump();

        public UpdateTests()
        {
            client = Directory.CreateDirectory(Path.Combine(root, "client")).FullName;
            served = Directory.CreateDirectory(Path.Combine(root, "served")).FullName;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new FolderServer(served, "http://127.0.0.1:" + port + "/");
            server.Start();

            File.WriteAllText(Path.Combine(client, "DrabeNex.Client.dll"), "client v1");
            File.WriteAllText(Path.Combine(client, "readme.txt"), "old readme");
            UpdateHandler.ClientFolder = client;
            DownloadUtil.ServerUpdateInfo = null;
            DownloadUtil.ClientUpdateInfo = new UpdateInfo
            {
                ClientProgramName = "DrabeNex.Client",
                UpdateServerUrl = "http://127.0.0.1:" + port + "/ClientUpdateInfo.xml"
            };
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(root, true);
        }

        [Fact]
        public void LoadingServerInfo_ReadsServedManifest()
        {
            File.WriteAllText(Path.Combine(served, "ClientUpdateInfo.xml"),
                "<UpdateInfo><DLLInfo><DLLVersion>1.1.0</DLLVersion><IsMustUpdate>true</IsMustUpdate><DowloadUrl>update.zip</DowloadUrl></DLLInfo></UpdateInfo>");

            Assert.Null(Complete(UpdateHandler.LoadingServerInfo).Error);

            Assert.Equal("1.1.0", DownloadUtil.ServerUpdateInfo.DLLInfo.DLLVersion);
            Assert.True(DownloadUtil.ServerUpdateInfo.DLLInfo.IsMustUpdate);
            Assert.Equal("update.zip", DownloadUtil.ServerUpdateInfo.DLLInfo.DowloadUrl);
        }

        [Fact]
        public void Update_DownloadsUnpacksAndReplacesClientFiles()
        {
            File.WriteAllBytes(Path.Combine(served, "update.zip"), Zip("DrabeNex.Client.dll", "client v2", "readme.txt", "new readme"));

            Assert.Null(Complete(() => UpdateHandler.TryToConnectServer("update.zip")).Error);
            DownloadDataCompletedEventArgs downloaded = null;
            Pumped(() => UpdateHandler.DownloadUpdateFile("update.zip").DownloadDataCompleted += (s, e) => downloaded = e, () => downloaded != null);
            Assert.Null(downloaded.Error);
            File.WriteAllBytes(Path.Combine(UpdateHandler.TempFolder, "update.zip"), downloaded.Result);
            Assert.Null(Complete(UpdateHandler.ExtractDownloadUpdateFile).Error);
            Assert.Null(Complete(UpdateHandler.UpdateDownloadFile).Error);

            Assert.Equal("client v2", File.ReadAllText(Path.Combine(client, "DrabeNex.Client.dll")));
            Assert.Equal("new readme", File.ReadAllText(Path.Combine(client, "readme.txt")));
            Assert.False(Directory.Exists(UpdateHandler.TempFolder));
        }

        [Fact]
        public void TryToConnectServer_MissingFile_ReportsError()
        {
            Assert.NotNull(Complete(() => UpdateHandler.TryToConnectServer("missing.zip")).Error);
        }

        [Fact]
        public void BrokenZip_FailsToExtractAndLeavesClientFiles()
        {
            byte[] zip = Zip("DrabeNex.Client.dll", "client v2", "readme.txt", "new readme");
            Directory.CreateDirectory(UpdateHandler.TempFolder);
            Array.Resize(ref zip, zip.Length / 2);
            File.WriteAllBytes(Path.Combine(UpdateHandler.TempFolder, "update.zip"), zip);

            Assert.NotNull(Complete(UpdateHandler.ExtractDownloadUpdateFile).Error);

            Assert.Equal("client v1", File.ReadAllText(Path.Combine(client, "DrabeNex.Client.dll")));
            Assert.Equal("old readme", File.ReadAllText(Path.Combine(client, "readme.txt")));
        }

        [Fact]
        public void FailedReplace_IsRolledBackFromBackup()
        {
            // lib is a file in the client, so lib/data can't be written: this fails after DrabeNex.Client.dll was replaced
            File.WriteAllText(Path.Combine(client, "lib"), "");
            Directory.CreateDirectory(UpdateHandler.TempFolder);
            File.WriteAllBytes(Path.Combine(UpdateHandler.TempFolder, "update.zip"), Zip("DrabeNex.Client.dll", "client v2", "lib/data", "x"));
            Assert.Null(Complete(UpdateHandler.ExtractDownloadUpdateFile).Error);

            Assert.NotNull(Complete(UpdateHandler.UpdateDownloadFile).Error);
            Assert.Equal("client v2", File.ReadAllText(Path.Combine(client, "DrabeNex.Client.dll")));
            FileUtil.DirMove(UpdateHandler.TempBakFolder, client, false, null);// the form's rollback step

            Assert.Equal("client v1", File.ReadAllText(Path.Combine(client, "DrabeNex.Client.dll")));
            Assert.False(Directory.Exists(UpdateHandler.TempBakFolder));
        }

        [Fact]
        public void WaitUpdate_SavesWaitFlagAndOfferedSetupVersion()
        {
            DownloadUtil.ServerUpdateInfo = new UpdateInfo();
            DownloadUtil.ServerUpdateInfo.SetupInfo.SetupVersion = "2.0.0";

            CommonUtil.WaitUpdate(DownloadUtil.ClientUpdateInfo, "3", client, true);

            DownloadUtil.ClientUpdateInfo = null;// read back from ClientUpdateInfo.xml
            Assert.True(DownloadUtil.ClientUpdateInfo.IsWaitUpdate);
            Assert.Equal("2.0.0", DownloadUtil.ClientUpdateInfo.SetupInfo.LastTimeVersion);
        }

        private RunWorkerCompletedEventArgs Complete(Func<BackgroundWorker> start)
        {
            RunWorkerCompletedEventArgs result = null;
            Pumped(() => start().RunWorkerCompleted += (s, e) => result = e, () => result != null);
            return result;
        }

        /// <summary>
        /// Starts the work with the pump as the thread's context (so its events wait for the handlers hooked after the start) and runs the posted events until done.
        /// </summary>
        private void Pumped(Action start, Func<bool> done)
        {
            SynchronizationContext old = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(pump);
            try
            {
                start();
                pump.RunUntil(done);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }

        private static byte[] Zip(params string[] namesAndTexts)
        {
            MemoryStream ms = new MemoryStream();
            using (ZipOutputStream zip = new ZipOutputStream(ms))
            {
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                {
                    zip.PutNextEntry(new ZipEntry(namesAndTexts[i]));
                    byte[] data = System.Text.Encoding.UTF8.GetBytes(namesAndTexts[i + 1]);
                    zip.Write(data, 0, data.Length);
                }
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Stands for the UI thread: the updater's workers post their events here and the test runs them.
        /// </summary>
        private class Pump : SynchronizationContext
        {
            private readonly BlockingCollection<Tuple<SendOrPostCallback, object>> queue = new BlockingCollection<Tuple<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                queue.Add(Tuple.Create(d, state));
            }

            public void RunUntil(Func<bool> done)
            {
                DateTime end = DateTime.Now.AddSeconds(20);
                while (!done())
                {
                    Tuple<SendOrPostCallback, object> work;
                    if (queue.TryTake(out work, 100))
                        work.Item1(work.Item2);
                    if (DateTime.Now > end)
                        throw new TimeoutException();
                }
            }
        }
    }
}
