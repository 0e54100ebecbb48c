/*
 * Channel record that Link rows point to through LinkChannelId. LinkServices maps that link with
 * cascade delete, so removing a channel removes its links.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 链接渠道
    /// </summary>
    [Serializable]
    public class LinkChannel : IModels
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
        /// 参数
        /// </summary>
        public string Param { get; set; } = string.Empty;

        /// <summary>
        /// 描述
        /// </summary>
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// 计数
        /// </summary>
        public long Count { get; set; }

        /// <summary>
        /// Both timestamps are set when the object is constructed, not when it is saved.
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;

        public string AddIp { get; set; } = string.Empty;

        public DateTime LastTime { get; set; } = TimeHelper.Now;

        public string LastIp { get; set; } = string.Empty;

        /// <summary>
        /// 站点ID
        /// </summary>
        public long WebInfoId { get; set; }

        /// <summary>
        /// 链接渠道显示方式
        /// </summary>
        public LinkChannelDisplay LinkChannelDisplay { get; set; }


        /// <summary>
        /// Navigation to the owning site, paired with WebInfoId. It is virtual so Entity Framework
        /// can override it for lazy loading.
        /// </summary>
        public virtual WebInfo WebInfo { get; set; }

    }
}
