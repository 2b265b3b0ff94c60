using System;
using System.IO;

namespace DrabeNex.ClientUpdate.Utility
{
    /// <summary>
    /// 运行日志与更新错误日志（程序目录下的 Log 目录）
    /// </summary>
    public static class LogHelper
    {
        private static readonly object locker = new object();

        public static string LogFolder
        {
            get { return Path.Combine(UpdateHandler.ClientFolder, "Log"); }
        }

        /// <summary>
        /// 写运行日志
        /// </summary>
        public static void WriteRunningLog(string message)
        {
            Write("RunningLog.txt", message);
        }

        /// <summary>
        /// 写更新错误日志
        /// </summary>
        public static void WriteUpdateLog(string message, string clientProgramName)
        {
            Write(clientProgramName + "_UpdateLog.txt", message);
        }

        private static void Write(string fileName, string message)
        {
            lock (locker)
            {
                Directory.CreateDirectory(LogFolder);
                File.AppendAllText(Path.Combine(LogFolder, fileName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
    }
}
