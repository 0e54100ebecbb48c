namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 站点连接通道日志类型
    /// </summary>
    public enum WebInfoLinkChannelLogType
    {
        /// <summary>
        /// Log code 3 for site link channel list actions; keep it fixed once entries are recorded.
        /// </summary>
        WebInfoLinkChannelList = 3
    }

    /// <summary>
    /// 站点通道配置类型
    /// </summary>
    public enum WebInfoLinkConfigLogType
    {
        /// <summary>
        /// Uses 1000 rather than 3, the value the other site link log enums share.
        /// </summary>
        WebInfoLinkConfig = 1000
    }
    /// <summary>
    /// 站点连接日志类型
    /// </summary>
    public enum WebInfoLinkLogType
    {
        WebInfoLinkList = 3
    }
}
