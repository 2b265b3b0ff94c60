using System;

namespace DrabeNex.ClientUpdate.Contracts
{
    /// <summary>
    /// 更新信息（客户端 ClientUpdateInfo.xml 与服务器端清单共用）
    /// </summary>
    [Serializable]
    public class UpdateInfo
    {
        /// <summary>
        /// 更新程序名称
        /// </summary>
        public string UpdateProgrameName { get; set; }
        /// <summary>
        /// 客户端程序名称（不含.exe）
        /// </summary>
        public string ClientProgramName { get; set; }
        /// <summary>
        /// 背景图片文件（相对于程序目录）
        /// </summary>
        public string BackGroundImg { get; set; }
        /// <summary>
        /// 服务器端更新清单地址
        /// </summary>
        public string UpdateServerUrl { get; set; }
        /// <summary>
        /// 是否等待下次更新
        /// </summary>
        public bool IsWaitUpdate { get; set; }
        /// <summary>
        /// 是否跳过等待更新
        /// </summary>
        public bool IsSkipWaitUpdate { get; set; }
        /// <summary>
        /// 安装程序信息
        /// </summary>
        public SetupInfo SetupInfo { get; set; }
        /// <summary>
        /// 动态库更新信息
        /// </summary>
        public DLLInfo DLLInfo { get; set; }

        public UpdateInfo()
        {
            this.SetupInfo = new SetupInfo();
            this.DLLInfo = new DLLInfo();
        }
    }
}
