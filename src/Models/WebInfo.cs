/*
 * A serializable site record holding a name, a language code, what to carry over when the site is
 * copied, and five translation tables, one per UI area. Each table is a JSON object string that
 * TranslateHelper.GetTable parses.
 */
using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 站点
    /// </summary>
    [Serializable]
    public class WebInfo : IModels
    {
        public long ID { get; set; }

        /// <summary>
        /// 站点名称
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 语言，如 zh-CN、zh-TW
        /// </summary>
        public string Language { get; set; } = string.Empty;

        /// <summary>
        /// 复制站点时复制的内容
        /// </summary>
        public CopyWebType CopyWebType { get; set; }

        /// <summary>
        /// 列表查询、按钮、表格、提示、编辑页的翻译表（JSON：原文 → 译文）
        /// </summary>
        public string ListSearchTranslate { get; set; } = string.Empty;
        /// <summary>
        /// ListButtonTranslate through AddEditTranslate use the same JSON shape as
        /// ListSearchTranslate. Each defaults to an empty string, which GetTable turns into an
        /// empty table.
        /// </summary>
        public string ListButtonTranslate { get; set; } = string.Empty;
        public string ListGridTranslate { get; set; } = string.Empty;
        public string AlertTranslate { get; set; } = string.Empty;
        public string AddEditTranslate { get; set; } = string.Empty;
    }
}
