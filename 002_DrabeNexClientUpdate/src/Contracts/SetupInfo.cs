using System;

namespace DrabeNex.ClientUpdate.Contracts
{
    /// <summary>
    /// 安装程序升级信息
    /// </summary>
    [Serializable]
    public class SetupInfo
    {
        /// <summary>
        /// 当前安装版本
        /// </summary>
        public string CurrentSetupVersion { get; set; }
        /// <summary>
        /// 服务器端安装版本
        /// </summary>
        public string SetupVersion { get; set; }
        /// <summary>
        /// 上次提示的版本
        /// </summary>
        public string LastTimeVersion { get; set; }
        /// <summary>
        /// 发布日期
        /// </summary>
        public string PublishDate { get; set; }
        /// <summary>
        /// 更新日志
        /// </summary>
        public string SetupLog { get; set; }
        /// <summary>
        /// 是否强制安装
        /// </summary>
        public bool IsMustSetup { get; set; }
        /// <summary>
        /// 下载地址
        /// </summary>
        public string DowloadUrl { get; set; }
        /// <summary>
        /// 安装程序文件名
        /// </summary>
        public string SetupFileName { get; set; }
    }
}
