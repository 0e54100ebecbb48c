/*
 * Describes list and form screens as data. FlexiGrid gathers columns, toolbar buttons and search
 * conditions and turns rows into the JSON shape a grid reads; FormValidator gathers
 * FormValidatorItem rules and checks a model against them. Both are built with chained Add and Set
 * calls that return the builder. FormValidator's SetLanguage and SetPostFormValidator return
 * copies, so a cached form can be customised per request without being changed, while
 * FlexiGrid.SetLanguage changes its own objects in place. Validation stops at the first failing
 * item and reports it through a ResultModel.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 界面模型：列表（FlexiGrid）与表单（FormValidator）
    /// </summary>
    public class UIContextBase
    {
        /// <summary>
        /// 列表，数据由 controller/action 的接口提供
        /// </summary>
        public static FlexiGrid SimpleGrid(string controller, string action)
        {
            return new FlexiGrid(controller, action);
        }

        /// <summary>
        /// 表单
        /// </summary>
        public static FormValidator SimpleFormValidator(string title, string name)
        {
            return new FormValidator(title, name);
        }

        #region 列表

        public class FlexiGrid
        {
            public FlexiGrid(string controller, string action)
            {
                this.controller = controller;
                this.action = action;
                // tableId defaults to action; set it afterwards to give page elements a different
                // prefix.
                this.tableId = action;
            }

            /// <summary>
            /// 列表接口
            /// </summary>
            public string controller { get; set; }
            public string action { get; set; }
            /// <summary>
            /// 表格标识，页面元素以它为前缀
            /// </summary>
            public string tableId { get; set; }
            public bool usePager { get; set; }
            /// <summary>
            /// 列（含开关列和行按钮），按加入顺序
            /// </summary>
            public List<GridColumn> columns { get; } = new List<GridColumn>();
            public List<GridButton> buttons { get; } = new List<GridButton>();
            public List<GridSearch> searches { get; } = new List<GridSearch>();

            public FlexiGrid SetUsePager(bool usePager)
            {
                this.usePager = usePager;
                return this;
            }

            /// <summary>
            /// Columns are evaluated in the order added, which fixes each cell's index in the
            /// output of ToResultJson.
            /// </summary>
            public FlexiGrid AddGridColumn(GridColumn column)
            {
                columns.Add(column);
                return this;
            }

            public FlexiGrid AddGridColumnButton(GridColumnButton button)
            {
                // A column button is stored in columns, not buttons, so it takes a cell position
                // in ToResultJson like any other column.
                columns.Add(button);
                return this;
            }

            public FlexiGrid AddGridButton(GridButton button)
            {
                buttons.Add(button);
                return this;
            }

            public FlexiGrid AddGridSearch(GridSearch search)
            {
                searches.Add(search);
                return this;
            }

            /// <summary>
            /// 站点语言
            /// </summary>
            public string language { get; set; } = string.Empty;
            public string searchButtonTitle { get; set; } = "搜索";
            /// <summary>
            /// 列表脚本提示信息的翻译表（原文 → 译文）
            /// </summary>
            public Dictionary<string, string> alertTranslate { get; set; } = new Dictionary<string, string>();

            /// <summary>
            /// 按站点的翻译表（JSON 对象：原文 → 译文）翻译搜索条件、按钮、列的文字和提示信息；表为空时不变
            /// </summary>
            public FlexiGrid SetLanguage(string language, string searchTranslate, string buttonTranslate, string gridTranslate, string alertTranslate)
            {
                // This changes the grid's own search, button and column objects, so a grid
                // instance shared between requests would be changed for all of them.
                this.language = language ?? string.Empty;
                // Search titles and the search button text share one table; buttons and columns
                // each use their own.
                var search = TranslateHelper.GetTable(searchTranslate);
                foreach (var m in searches) m.title = search.Translate(m.title);
                searchButtonTitle = search.Translate(searchButtonTitle);
                var button = TranslateHelper.GetTable(buttonTranslate);
                foreach (var m in buttons) m.title = button.Translate(m.title);
                var grid = TranslateHelper.GetTable(gridTranslate);
                foreach (var m in columns) m.title = grid.Translate(m.title);
                // The alert table is stored rather than applied, for the grid's script messages.
                this.alertTranslate = TranslateHelper.GetTable(alertTranslate);
                return this;
            }

            /// <summary>
            /// 列表接口返回的内容：页码、总数和每行的单元格（按列的顺序由各列的函数求值）
            /// </summary>
            public GridResultJson ToResultJson<T>(int pageIndex, long total, IList<T> rows)
            {
                // page echoes the caller's index and total is the overall count passed in, not
                // rows.Count, so the pager can show the full size.
                var json = new GridResultJson() { page = pageIndex, total = total };
                if (rows != null)
                {
                    foreach (var row in rows)
                    {
                        // Each row's id comes from its ID property via Get, and its cells follow
                        // the columns order; a column with no fun yields a null cell. Example:
                        // with three columns where the second has no fun, a row gives cell [v1,
                        // null, v3].
                        json.rows.Add(new GridResultRow()
                        {
                            id = row.Get("ID"),
                            cell = columns.Select(c => c.fun?.Exe(row)).ToList()
                        });
                    }
                }
                return json;
            }
        }

        /// <summary>
        /// 列表接口的内容
        /// </summary>
        public class GridResultJson
        {
            public int page { get; set; }
            public long total { get; set; }
            public List<GridResultRow> rows { get; } = new List<GridResultRow>();
        }

        public class GridResultRow
        {
            public object id { get; set; }
            public List<object> cell { get; set; }
        }

        #endregion

        #region 表单

        public class FormValidator
        {
            public FormValidator(string title, string name)
            {
                this.title = title;
                this.name = name;
            }

            public string title { get; set; }
            public string name { get; set; }
            /// <summary>
            /// 验证组名
            /// </summary>
            public string group { get; set; }
            /// <summary>
            /// 表单项，按加入顺序
            /// </summary>
            public List<FormValidatorItem> formValidatorArray { get; private set; } = new List<FormValidatorItem>();

            public FormValidator SetGroup(string group)
            {
                this.group = group;
                return this;
            }

            /// <summary>
            /// The action configures the item before it is added, so if the action throws the list
            /// is unchanged; a null action throws NullReferenceException.
            /// </summary>
            public FormValidator AddFormValidatorItem(Action<FormValidatorItem> action)
            {
                var item = new FormValidatorItem();
                action(item);
                formValidatorArray.Add(item);
                return this;
            }

            /// <summary>
            /// Returns a snapshot array: adding to it does not affect the form, but the items in it
            /// are the same objects.
            /// </summary>
            public FormValidatorItem[] GetFormValidatorItemArray()
            {
                return formValidatorArray.ToArray();
            }

            /// <summary>
            /// 表单提交到的接口（controller/action），postParam 附加在地址后
            /// </summary>
            public string postController { get; set; }
            public string postAction { get; set; }
            public string postParam { get; set; }
            /// <summary>
            /// 站点语言
            /// </summary>
            public string language { get; set; } = string.Empty;
            public string submitTitle { get; set; } = "提交";

            /// <summary>
            /// 设置提交的接口；返回副本（管理类缓存的表单不被改动）
            /// </summary>
            public FormValidator SetPostFormValidator(string controller, string action, string param)
            {
                // Only the copy gets the post target, so a form cached by a manager class keeps
                // its own post settings.
                var copy = Copy();
                copy.postController = controller;
                copy.postAction = action;
                copy.postParam = param;
                return copy;
            }

            /// <summary>
            /// 按站点的翻译表（JSON 对象：原文 → 译文）翻译标题和提示；表为空时不变。返回副本
            /// </summary>
            public FormValidator SetLanguage(string language, string translate)
            {
                var copy = Copy();
                copy.language = language ?? string.Empty;
                var table = TranslateHelper.GetTable(translate);
                copy.title = table.Translate(copy.title);
                copy.submitTitle = table.Translate(copy.submitTitle);
                foreach (var m in copy.formValidatorArray)
                {
                    // Items here are clones made by Copy, so translating them leaves the original
                    // form untouched. Titles, onFocus and onEmpty are translated whole, while
                    // onShow is split on bars and each part translated, so "A|B" becomes the
                    // translations of A and B joined by a bar; a null onShow becomes empty.
                    m.title = table.Translate(m.title);
                    // Datalist 的提示为 "是的文字|否的文字"
                    m.onShow = string.Join("|", (m.onShow ?? "").Split('|').Select(table.Translate));
                    m.onFocus = table.Translate(m.onFocus);
                    m.onEmpty = table.Translate(m.onEmpty);
                }
                return copy;
            }

            private FormValidator Copy()
            {
                // MemberwiseClone shares every reference field, so the item list must be replaced
                // next or the copy and the original would edit the same items.
                var copy = (FormValidator)MemberwiseClone();
                // Items are cloned shallowly as well: inputValidator, regexValidator and param
                // stay shared with the original.
                copy.formValidatorArray = formValidatorArray.Select(m => m.Copy()).ToList();
                return copy;
            }

            /// <summary>
            /// 按各表单项的规则验证 model 中同名（不区分大小写）属性的值；返回第一个失败项的提示
            /// </summary>
            public ResultModel Check(object model)
            {
                // The result's command is the form name, so callers can tell which form failed.
                var result = new ResultModel(name);
                if (model == null)
                {
                    // A null model fails with code 1 before any item is examined.
                    result.Set(false, 1, "获取信息失败！");
                    return result;
                }
                foreach (var item in formValidatorArray)
                {
                    // Items run in insertion order and only the first non-null message is
                    // reported; later items are not checked.
                    var error = item.Check(model);
                    if (error != null)
                    {
                        result.Set(false, 1, error);
                        return result;
                    }
                }
                result.Set(true, 0, "");
                return result;
            }
        }

        public class FormValidatorItem
        {
            public string title { get; set; }
            /// <summary>
            /// 对应模型的属性名（不区分大小写）
            /// </summary>
            public string name { get; set; }
            public DoNetControl control { get; set; }
            public string defaultValue { get; set; } = string.Empty;
            /// <summary>
            /// 选项（字典）或参数文本
            /// </summary>
            public object param { get; set; }
            /// <summary>
            /// 默认提示；Datalist 时为 "是的文字|否的文字"
            /// </summary>
            public string onShow { get; set; } = string.Empty;
            /// <summary>
            /// 获得焦点时的提示
            /// </summary>
            public string onFocus { get; set; } = string.Empty;
            /// <summary>
            /// 留空时的提示；不为空时该项不能留空
            /// </summary>
            public string onEmpty { get; set; } = string.Empty;
            public InputValidator inputValidator { get; set; }
            public RegexValidator regexValidator { get; set; }
            public bool disabled { get; set; }
            public bool display { get; set; } = true;

            /// <summary>
            /// Sets only the identity fields and returns this, leaving the item's other settings as
            /// they are.
            /// </summary>
            public FormValidatorItem Creat(string title, string name, DoNetControl control)
            {
                this.title = title;
                this.name = name;
                this.control = control;
                return this;
            }

            public FormValidatorItem SetDefaultValue(string defaultValue)
            {
                this.defaultValue = defaultValue ?? string.Empty;
                return this;
            }

            public FormValidatorItem SetParam(object param)
            {
                this.param = param;
                return this;
            }

            public FormValidatorItem SetOnShow(string show, string focus, string empty, string correct = null)
            {
                this.onShow = show ?? string.Empty;
                this.onFocus = focus ?? string.Empty;
                this.onEmpty = empty ?? string.Empty;
                return this;
            }

            public FormValidatorItem SetInputValidator(InputValidator inputValidator)
            {
                this.inputValidator = inputValidator;
                return this;
            }

            public FormValidatorItem SetRegexValidator(RegexValidator regexValidator)
            {
                this.regexValidator = regexValidator;
                return this;
            }

            public FormValidatorItem SetDisable(bool disabled)
            {
                this.disabled = disabled;
                return this;
            }

            public FormValidatorItem SetDisplay(bool display)
            {
                this.display = display;
                return this;
            }

            internal FormValidatorItem Copy()
            {
                return (FormValidatorItem)MemberwiseClone();
            }

            /// <summary>
            /// 验证 model 中该项的值：通过返回 null，否则返回提示。
            /// 留空（含只有空白）时：有留空提示则不通过，否则只验证长度下限
            /// </summary>
            public string Check(object model)
            {
                // Invariant formatting means a decimal 1.5 becomes "1.5" whatever the server
                // culture; a null value becomes empty.
                var value = Convert.ToString(model.Get(name), CultureInfo.InvariantCulture) ?? string.Empty;
                // Whitespace-only input counts as blank, but non-blank input is validated
                // untrimmed, so " a" has length 2.
                if (string.IsNullOrWhiteSpace(value))
                {
                    // A non-empty onEmpty makes the field mandatory and is itself the error
                    // message.
                    if (!string.IsNullOrEmpty(onEmpty)) return onEmpty;
                    // For text types blank input is checked as length 0, so with min "2" and max
                    // "10" it fails with inputValidator.error. Number types are skipped here
                    // because an empty string never parses.
                    if (inputValidator != null && !inputValidator.IsNumber && !inputValidator.Check(string.Empty)) return inputValidator.error;
                    return null;
                }
                // The length or range check runs before the pattern check, so when both would fail
                // the input validator's message is returned.
                if (inputValidator != null && !inputValidator.Check(value)) return inputValidator.error;
                if (regexValidator != null && !regexValidator.Check(value)) return regexValidator.error;
                return null;
            }
        }

        #endregion
    }
}
