using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using DrabeNex.ClientUpdate.Contracts;

namespace DrabeNex.ClientUpdate.Utility
{
    /// <summary>
    /// 进程与配置文件操作
    /// </summary>
    public static class WinUtil
    {
        /// <summary>
        /// 客户端程序是否在运行
        /// </summary>
        public static bool CheckCleintProgramProcess(string clientProgramName)
        {
            return Process.GetProcessesByName(clientProgramName).Length > 0;
        }

        /// <summary>
        /// 关闭客户端程序，isWaitForExit 为 true 时等待其退出
        /// </summary>
        public static void KillCleintProgram(bool isWaitForExit)
        {
            foreach (Process process in Process.GetProcessesByName(DownloadUtil.ClientUpdateInfo.ClientProgramName))
            {
                process.Kill();
                if (isWaitForExit)
                    process.WaitForExit(5000);
            }
        }

        /// <summary>
        /// 启动程序目录下的客户端程序
        /// </summary>
        public static void StartCleintProgram()
        {
            StartCleintProgram(Path.Combine(UpdateHandler.ClientFolder, DownloadUtil.ClientUpdateInfo.ClientProgramName + ".exe"));
        }

        /// <summary>
        /// 启动客户端程序
        /// </summary>
        public static void StartCleintProgram(string clientPath)
        {
            if (!File.Exists(clientPath))
            {
                LogHelper.WriteRunningLog("客户端程序不存在:" + clientPath);
                return;
            }
            ProcessStartInfo info = new ProcessStartInfo(clientPath);
            info.UseShellExecute = true;
            info.WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(clientPath));
            Process.Start(info);
        }

        /// <summary>
        /// 保存客户端更新信息到 ClientUpdateInfo.xml
        /// </summary>
        public static void SaveXml(UpdateInfo updateInfo)
        {
            using (StreamWriter sw = new StreamWriter(Path.Combine(UpdateHandler.ClientFolder, DownloadUtil.UpdateInfoFileName)))
            {
                XmlSerializer xs = new XmlSerializer(typeof(UpdateInfo));
                xs.Serialize(sw, updateInfo);
            }
        }

        /// <summary>
        /// 结束更新程序
        /// </summary>
        public static void KillCurrentProcess()
        {
            Environment.Exit(0);
        }
    }
}
