/*
 * Channel record for per-site links, mapped by WebInfoLinkChannelServices. WebInfoLink and
 * WebInfoLinkConfig point to it through LinkChannelId, and DeletebyId removes a channel's config
 * rows before the channel itself.
 */
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 链接渠道
    /// </summary>
    [Serializable]
    public class WebInfoLinkChannel : IModels
    {
        public long ID
        {
            get; set;
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// 描述
        /// </summary>
        public string Comment { get; set; } = string.Empty;
        /// <summary>
        /// 计数
        /// </summary>
        public long Count { get; set; }

        public DateTime AddTime { get; set; } = TimeHelper.Now;

        public string AddIp { get; set; } = string.Empty;

        public DateTime LastTime { get; set; } = TimeHelper.Now;

        public string LastIp { get; set; } = string.Empty;
    }
}
