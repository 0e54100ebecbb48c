namespace Lanravia.PermissionsLogType
{
    /// <summary>
    /// 连接通道日志类型
    /// </summary>
    public enum LinkChannelLogType
    {
        /// <summary>
        /// Log type code 3, shared with LinkLogType.LinkList; codes are only distinct within each
        /// enum.
        /// </summary>
        LinkChannelList = 3,
    }

    /// <summary>
    /// 连接日志类型
    /// </summary>
    public enum LinkLogType
    {
        LinkList = 3,
    }
}
