/*
 * Describes one search condition of a grid: the control that renders it, whether it matches
 * fuzzily, the field name, label, default value, width, options or parameter text and CSS class.
 * FlexiGrid collects these through AddGridSearch, and its SetLanguage overwrites title in place.
 */
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// 表格搜索条件：like 为模糊查询，param 为选项（字典）或参数文本
    /// </summary>
    public class GridSearch
    {
        public GridSearch(DoNetControl control, bool like, string name, string title, string defaultValue = "", int width = 100, object param = null, string css = "")
        {
            this.control = control;
            this.like = like;
            this.name = name;
            this.title = title;
            this.defaultValue = defaultValue;
            this.width = width;
            this.param = param;
            this.css = css;
        }

        public DoNetControl control { get; set; }
        public bool like { get; set; }
        public string name { get; set; }
        public string title { get; set; }
        public string defaultValue { get; set; }
        public int width { get; set; }
        public object param { get; set; }
        public string css { get; set; }
    }
}
