using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace DrabeNex.ClientUpdate.Utility
{
    /// <summary>
    /// 更新步骤：读取服务器信息、连接服务器、下载、解压、替换文件
    /// </summary>
    public static class UpdateHandler
    {
        /// <summary>
        /// 客户端程序目录（更新程序所在目录）
        /// </summary>
        public static string ClientFolder { get; set; } = Application.StartupPath;

        /// <summary>
        /// 下载的 update.zip 所在目录
        /// </summary>
        public static string TempFolder
        {
            get { return Path.Combine(ClientFolder, "UpdateTemp"); }
        }

        /// <summary>
        /// 解压目录
        /// </summary>
        public static string TempUpdateFolder
        {
            get { return Path.Combine(TempFolder, "TempUpdate"); }
        }

        /// <summary>
        /// 被替换文件的备份目录，用于回滚
        /// </summary>
        public static string TempBakFolder
        {
            get { return Path.Combine(TempFolder, "TempBak"); }
        }

        /// <summary>
        /// 动态库更新包目录
        /// </summary>
        public static string DllsTempFolder
        {
            get { return Path.Combine(ClientFolder, "DllsTemp"); }
        }

        /// <summary>
        /// 读取服务器端更新信息
        /// </summary>
        public static ThreadHandler LoadingServerInfo()
        {
            ThreadHandler worker = new ThreadHandler();
            worker.DoWork += (sender, e) =>
            {
                using (WebClient client = new WebClient())
                {
                    byte[] data = client.DownloadData(DownloadUtil.ClientUpdateInfo.UpdateServerUrl);
                    DownloadUtil.ServerUpdateInfo = DownloadUtil.ReadUpdateInfo(new MemoryStream(data));
                }
            };
            worker.RunWorkerAsync();
            return worker;
        }

        /// <summary>
        /// 检查服务器上的更新文件能否访问
        /// </summary>
        public static ThreadHandler TryToConnectServer(string url)
        {
            ThreadHandler worker = new ThreadHandler();
            worker.DoWork += (sender, e) =>
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(DownloadUtil.GetServerUri(url));
                request.Method = "HEAD";
                request.Timeout = 10000;
                using (request.GetResponse())
                {
                }
            };
            worker.RunWorkerAsync();
            return worker;
        }

        /// <summary>
        /// 开始下载更新文件
        /// </summary>
        public static WebClient DownloadUpdateFile(string url)
        {
            return DownloadUpdateFile(url, TempFolder);
        }

        /// <summary>
        /// 开始下载更新文件，saveFolder 为保存目录
        /// </summary>
        public static WebClient DownloadUpdateFile(string url, string saveFolder)
        {
            Directory.CreateDirectory(saveFolder);
            WebClient client = new WebClient();
            client.DownloadDataAsync(DownloadUtil.GetServerUri(url));
            return client;
        }

        /// <summary>
        /// 解压 update.zip 到解压目录
        /// </summary>
        public static ThreadHandler ExtractDownloadUpdateFile()
        {
            ThreadHandler worker = new ThreadHandler();
            worker.DoWork += (sender, e) =>
            {
                FileUtil.DirDelete(TempUpdateFolder, true);
                Directory.CreateDirectory(TempUpdateFolder);
                using (ZipFile zip = new ZipFile(Path.Combine(TempFolder, "update.zip")))
                {
                    long index = 0;
                    foreach (ZipEntry entry in zip)
                    {
                        index++;
                        string target = Path.Combine(TempUpdateFolder, entry.Name);
                        if (entry.IsDirectory)
                        {
                            Directory.CreateDirectory(target);
                        }
                        else if (entry.IsFile)
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            using (Stream input = zip.GetInputStream(entry))
                            using (FileStream output = File.Create(target))
                            {
                                input.CopyTo(output);
                            }
                        }
                        worker.ReportProgress((int)(index * 50 / zip.Count));
                    }
                }
            };
            worker.RunWorkerAsync();
            return worker;
        }

        /// <summary>
        /// 用解压的文件替换客户端文件，原文件先备份到备份目录
        /// </summary>
        public static ThreadHandler UpdateDownloadFile()
        {
            ThreadHandler worker = new ThreadHandler();
            worker.DoWork += (sender, e) =>
            {
                FileUtil.DirDelete(TempBakFolder, true);
                string[] files = Directory.GetFiles(TempUpdateFolder, "*", SearchOption.AllDirectories);
                int step = files.Length == 0 ? 50 : Math.Max(1, 50 / files.Length);
                foreach (string file in files)
                {
                    string relative = file.Substring(TempUpdateFolder.Length + 1);
                    string target = Path.Combine(ClientFolder, relative);
                    if (File.Exists(target))
                    {
                        string bak = Path.Combine(TempBakFolder, relative);
                        Directory.CreateDirectory(Path.GetDirectoryName(bak));
                        File.Copy(target, bak, true);
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                    worker.ReportProgress(step);
                }
                FileUtil.DirDelete(TempFolder, true);
            };
            worker.RunWorkerAsync();
            return worker;
        }
    }
}
