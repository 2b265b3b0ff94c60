using System;
using System.IO;
using System.Xml.Serialization;
using DrabeNex.ClientUpdate.Contracts;

namespace DrabeNex.ClientUpdate.Utility
{
    /// <summary>
    /// 客户端与服务器端的更新信息
    /// </summary>
    public static class DownloadUtil
    {
        /// <summary>
        /// 更新信息文件名
        /// </summary>
        public const string UpdateInfoFileName = "ClientUpdateInfo.xml";

        private static UpdateInfo clientUpdateInfo;

        /// <summary>
        /// 客户端更新信息（首次使用时从程序目录的 ClientUpdateInfo.xml 读取）
        /// </summary>
        public static UpdateInfo ClientUpdateInfo
        {
            get
            {
                if (clientUpdateInfo == null)
                {
                    using (FileStream fs = new FileStream(Path.Combine(UpdateHandler.ClientFolder, UpdateInfoFileName), FileMode.Open, FileAccess.Read))
                    {
                        clientUpdateInfo = ReadUpdateInfo(fs);
                    }
                }
                return clientUpdateInfo;
            }
            set { clientUpdateInfo = value; }
        }

        /// <summary>
        /// 服务器端更新信息
        /// </summary>
        public static UpdateInfo ServerUpdateInfo { get; set; }

        /// <summary>
        /// 读取更新信息
        /// </summary>
        public static UpdateInfo ReadUpdateInfo(Stream stream)
        {
            XmlSerializer xs = new XmlSerializer(typeof(UpdateInfo));
            return xs.Deserialize(stream) as UpdateInfo;
        }

        /// <summary>
        /// 下载地址（相对地址以服务器端清单地址为基准）
        /// </summary>
        public static Uri GetServerUri(string url)
        {
            return new Uri(new Uri(ClientUpdateInfo.UpdateServerUrl), url);
        }
    }
}
