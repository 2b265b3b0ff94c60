using System.Drawing;
using System.IO;
using DrabeNex.ClientUpdate.Contracts;

namespace DrabeNex.ClientUpdate.Utility
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static class CommonUtil
    {
        /// <summary>
        /// 最近一次提示框的选择（确定为 true）
        /// </summary>
        public static bool IsConfirm { get; set; }

        /// <summary>
        /// 读取图片（不锁定文件），文件不存在时返回 null
        /// </summary>
        public static Image GetImageFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                return null;
            MemoryStream ms = new MemoryStream(File.ReadAllBytes(fileName));
            return Image.FromStream(ms);
        }

        /// <summary>
        /// 以后再更新：记下等待更新，启动类型为 "1" 时启动客户端程序
        /// </summary>
        public static void WaitUpdate(UpdateInfo updateInfo, string startType, string startupPath, bool isSetupUpdate)
        {
            updateInfo.IsWaitUpdate = true;
            if (isSetupUpdate && DownloadUtil.ServerUpdateInfo != null)
            {
                updateInfo.SetupInfo.LastTimeVersion = DownloadUtil.ServerUpdateInfo.SetupInfo.SetupVersion;
            }
            WinUtil.SaveXml(updateInfo);
            if (startType == "1")
            {
                WinUtil.StartCleintProgram(Path.Combine(startupPath, updateInfo.ClientProgramName + ".exe"));
            }
        }
    }
}
