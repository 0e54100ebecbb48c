using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 链接
    /// </summary>
    [Serializable]
    public class WebInfoLink : IModels
    {
        /// <summary>
        /// Assigned on insert; Insert returns it, or -1 on failure.
        /// </summary>
        public long ID
        {
            get; set;
        }
        /// <summary>
        /// 站点内容ID
        /// </summary>
        public long WebInfoId { get; set; }

        /// <summary>
        /// 渠道ID
        /// </summary>
        public long LinkChannelId { get; set; }
        /// <summary>
        /// 渠道
        /// </summary>
        public virtual WebInfoLinkChannel LinkChannel { get; set; }


        /// <summary>
        /// Required relation with cascade delete: deleting a site deletes its links.
        /// </summary>
        public virtual WebInfo WebInfo { get; set; }


        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// 标题图
        /// </summary>
        public string Img { get; set; } = string.Empty;

        /// <summary>
        /// 栏目图片、音视频
        /// </summary>
        public string Image { get; set; } = string.Empty;

        /// <summary>
        /// 描述
        /// </summary>
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// 时间字段(参考栏目、内容)
        /// </summary>
        public DateTime SortTime { get; set; } = TimeHelper.Now;



        /// <summary>
        /// 分组字段(参考栏目、内容)
        /// </summary>
        public string Text1 { get; set; } = string.Empty;

        /// <summary>
        /// 文本字段2(参考栏目、内容)
        /// </summary>
        public string Text2 { get; set; } = string.Empty;


        /// <summary>
        /// 文本字段3(参考栏目、内容)
        /// </summary>
        public string Text3 { get; set; } = string.Empty;


        /// <summary>
        /// 文本字段4(参考栏目、内容)
        /// </summary>
        public string Text4 { get; set; } = string.Empty;


        /// <summary>
        /// 文本字段5(参考栏目、内容)
        /// </summary>
        public string Text5 { get; set; } = string.Empty;


        /// <summary>
        /// Url链接(参考栏目、内容)
        /// </summary>
        public string Url { get; set; } = string.Empty;
        /// <summary>
        /// 状态 
        /// </summary>
        public bool Status { get; set; } = true;

        /// <summary>
        /// Set when the object is built; copying a site may keep or replace these depending on
        /// CopyToModel.
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;

        public string AddIp { get; set; } = string.Empty;

        public DateTime LastTime { get; set; } = TimeHelper.Now;

        public string LastIp { get; set; } = string.Empty;
    }
}
