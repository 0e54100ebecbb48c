/*
 * Defines table column descriptions. The base column has a title, a name, a value function, and
 * sorting, alignment, width and visibility options. Switch columns are fixed at center alignment
 * and width 60, and carry the controller, action and CSS used when the switch is toggled. Button
 * columns add a button type, controller, action, CSS and parameter, and default to center
 * alignment and width 60 while still allowing those to be overridden.
 */
using Lanravia.Enum;

namespace Lanravia
{
    /// <summary>
    /// 表格列：name 为列名，fun 求出每行该列的值
    /// </summary>
    public class GridColumn
    {
        /// <summary>
        /// The capitalized Align and Width parameters fill the lowercase align and width
        /// properties. The defaults are left alignment, width 100, shown, not toggled, not sortable
        /// and an empty process.
        /// </summary>
        public GridColumn(string title, string name, GridServiceFun fun, bool sortable = false, string Align = "left", int Width = 100, bool hide = false, bool toggle = false, string process = "")
        {
            this.title = title;
            this.name = name;
            this.fun = fun;
            this.sortable = sortable;
            this.align = Align;
            this.width = Width;
            this.hide = hide;
            this.toggle = toggle;
            this.process = process;
        }

        public string title { get; set; }
        public string name { get; set; }
        public GridServiceFun fun { get; set; }
        public bool sortable { get; set; }
        public string align { get; set; }
        public int width { get; set; }
        public bool hide { get; set; }
        public bool toggle { get; set; }
        public string process { get; set; }
    }

    /// <summary>
    /// 开关列：fun 给出当前状态，切换时向 controller/action 提交 id 和 status
    /// </summary>
    public class GridColumnSwitch : GridColumn
    {
        /// <summary>
        /// Passes center and 60 to the base, so hide, toggle and process keep their base defaults
        /// and cannot be set here.
        /// </summary>
        public GridColumnSwitch(string controller, string title, string name, GridServiceFun fun, string action, string css = "", bool sortable = false)
            : base(title, name, fun, sortable, "center", 60)
        {
            this.controller = controller;
            this.action = action;
            this.css = css;
        }

        public string controller { get; set; }
        public string action { get; set; }
        public string css { get; set; }
    }

    /// <summary>
    /// 行按钮：fun 的值替换 action 中的 "{id}"，或随该行提交
    /// </summary>
    public class GridColumnButton : GridColumn
    {
        /// <summary>
        /// Unlike the switch column, alignment, width, hide and toggle can be overridden here.
        /// Process is not passed on and stays empty.
        /// </summary>
        public GridColumnButton(string controller, GridColumnButtonType type, string title, string name, GridServiceFun fun, string css, string action, string param = "", bool sortable = false, string align = "center", int width = 60, bool hide = false, bool toggle = false)
            : base(title, name, fun, sortable, align, width, hide, toggle)
        {
            this.controller = controller;
            this.type = type;
            this.css = css;
            this.action = action;
            this.param = param;
        }

        public string controller { get; set; }
        public GridColumnButtonType type { get; set; }
        public string css { get; set; }
        public string action { get; set; }
        public string param { get; set; }
    }
}
