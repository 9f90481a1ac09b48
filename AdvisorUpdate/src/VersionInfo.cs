namespace AdvisorUpdate
{
    /// <summary>
    /// 升级信息：由 CFP 登录后传来的参数 "版本|升级包地址|Base64(UTF-8 更新说明)|用户ID"。
    /// </summary>
    public class VersionInfo
    {
        public string Version { get; set; }
        public string UpdateUrl { get; set; }
        public string Description { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// Opened by the manual download link; an empty value does nothing.
        /// </summary>
        public string DownLoadUrl { get; set; }
    }
}
