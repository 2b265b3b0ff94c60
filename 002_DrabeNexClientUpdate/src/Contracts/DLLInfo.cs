using System;

namespace DrabeNex.ClientUpdate.Contracts
{
    /// <summary>
    /// 动态库升级信息
    /// </summary>
    [Serializable]
    public class DLLInfo
    {
        /// <summary>
        /// 当前动态库版本
        /// </summary>
        public string CurrentDLLVersion { get; set; }
        /// <summary>
        /// 服务器端动态库版本
        /// </summary>
        public string DLLVersion { get; set; }
        /// <summary>
        /// 跳过的版本
        /// </summary>
        public string SkipVersion { get; set; }
        /// <summary>
        /// 发布日期
        /// </summary>
        public string PublishDate { get; set; }
        /// <summary>
        /// 上次更新日期
        /// </summary>
        public string UpdateDate { get; set; }
        /// <summary>
        /// 更新日志
        /// </summary>
        public string UpdateLog { get; set; }
        /// <summary>
        /// 是否强制更新
        /// </summary>
        public bool IsMustUpdate { get; set; }
        /// <summary>
        /// 是否有待更新的动态库
        /// </summary>
        public bool IsUpdateDLL { get; set; }
        /// <summary>
        /// 下载地址
        /// </summary>
        public string DowloadUrl { get; set; }
    }
}
