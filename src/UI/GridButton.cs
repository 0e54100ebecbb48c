/*
 * Describes one button above a table: the controller and action it targets, its kind, display
 * name, title and CSS class, plus an optional extra parameter. All values are set through the
 * constructor, and param defaults to an empty string.
 */
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// 表格顶部按钮
    /// </summary>
    public class GridButton
    {
        public GridButton(string controller, GridButtonType type, string name, string title, string action, string css, string param = "")
        {
            this.controller = controller;
            this.type = type;
            this.name = name;
            this.title = title;
            this.action = action;
            this.css = css;
            this.param = param;
        }

        public string controller { get; set; }
        public GridButtonType type { get; set; }
        public string name { get; set; }
        public string title { get; set; }
        public string action { get; set; }
        public string css { get; set; }
        public string param { get; set; }
    }
}
