/*
 * Turns grid and form descriptions into admin-page HTML whose behaviour comes from lanravia.js. A
 * grid emits only search controls, buttons and header cells with data attributes, and the script
 * fetches rows page by page from the grid's API URL. A form fills each field from the model's
 * property of the same name and posts to the form's API URL. Every URL carries the webId of the
 * current route, so pages and APIs stay on the site being edited.
 */
using Lanravia.Enum;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    /// <summary>
    /// 列表与表单的 HTML：返回 Key 为所需脚本，Value 为 HTML。页面行为在 Scripts/lanravia.js
    /// </summary>
    public static class SystemUIHelper
    {
        private const string PageScript = "~/Scripts/lanravia.js";

        /// <summary>
        /// 页面都要的脚本；withJquery 时先引用 jQuery
        /// </summary>
        public static List<string> GetRequiredScriptList(bool withJquery)
        {
            // jQuery is added ahead of lanravia.js when requested, so the browser loads it first.
            var list = new List<string>();
            if (withJquery) list.Add("~/Scripts/jquery.min.js");
            list.Add(PageScript);
            return list;
        }

        /// <summary>
        /// 列表：搜索条件、按钮、表头；数据由 lanravia.js 从列表接口分页取得
        /// </summary>
        public static KeyValuePair<List<string>, string> ToHtml(FlexiGrid grid)
        {
            var sb = new StringBuilder();
            // The outer div carries the data URL, the pager flag and the alert texts as JSON for
            // the script to read.
            sb.Append("<div class=\"lanravia-grid\" id=\"" + Attr(grid.tableId) + "\" lang=\"" + Attr(grid.language) + "\" data-url=\"" + Attr(ApiUrl(grid.controller, grid.action))
                + "\" data-pager=\"" + (grid.usePager ? "true" : "false") + "\" data-alert=\"" + Attr(JsonHelper.ToJsonString(grid.alertTranslate)) + "\">" + Environment.NewLine);
            sb.Append("<form class=\"grid-search\">");
            foreach (var search in grid.searches)
            {
                // Search field ids are prefixed with the table id so two grids on one page do not
                // clash, while names stay unprefixed for submission.
                var id = grid.tableId + "_" + search.name;
                if (IsSelect(search.control))
                {
                    // The first option has an empty value and the search title as its text,
                    // meaning no filter.
                    sb.Append("<select name=\"" + Attr(search.name) + "\" id=\"" + Attr(id) + "\"><option value=\"\">" + Html(search.title) + "</option>");
                    foreach (var choice in GetChoices(search.param))
                        sb.Append("<option value=\"" + Attr(choice.Key) + "\"" + (choice.Key == search.defaultValue ? " selected=\"selected\"" : "") + ">" + Html(choice.Value) + "</option>");
                    sb.Append("</select> ");
                }
                else
                {
                    sb.Append("<input type=\"text\" name=\"" + Attr(search.name) + "\" id=\"" + Attr(id) + "\" placeholder=\"" + Attr(search.title) + "\" value=\"" + Attr(search.defaultValue) + "\" /> ");
                }
            }
            sb.Append("<button type=\"submit\">" + Html(grid.searchButtonTitle) + "</button></form>" + Environment.NewLine);
            sb.Append("<div class=\"grid-buttons\">");
            foreach (var button in grid.buttons)
            {
                // Every name worth 0 in GridButtonType equals Open, so Add or modal also open a
                // page, while any name worth 1 posts to an API URL.
                var open = button.type == GridButtonType.Open;
                sb.Append("<button type=\"button\" class=\"" + Attr(button.css) + "\" data-open=\"" + (open ? "true" : "false") + "\" data-url=\""
                    + Attr(open ? PageUrl(button.controller, button.action) : ApiUrl(button.controller, button.action)) + "\">" + Html(button.title) + "</button> ");
            }
            sb.Append("</div>" + Environment.NewLine);
            // The first header cell holds the select-all checkbox for row selection.
            sb.Append("<table class=\"grid-table\"><thead><tr><th><input type=\"checkbox\" class=\"grid-check-all\" /></th>");
            foreach (var column in grid.columns)
            {
                // Width is in pixels, and a hidden column still gets a header cell, styled
                // display:none.
                sb.Append("<th style=\"width:" + column.width + "px;text-align:" + Attr(column.align) + (column.hide ? ";display:none" : "") + "\" data-name=\"" + Attr(column.name) + "\"");
                // Switch columns are checked before button columns; any other column renders as
                // plain text.
                if (column is GridColumnSwitch sw)
                {
                    sb.Append(" data-kind=\"switch\" data-url=\"" + Attr(ApiUrl(sw.controller, sw.action)) + "\"");
                }
                else if (column is GridColumnButton cb)
                {
                    // As with the top buttons, every name worth 0 opens a page URL and Ajax posts
                    // to an API URL.
                    var open = cb.type == GridColumnButtonType.Open;
                    sb.Append(" data-kind=\"button\" data-open=\"" + (open ? "true" : "false") + "\" data-css=\"" + Attr(cb.css) + "\" data-url=\""
                        + Attr(open ? PageUrl(cb.controller, cb.action) : ApiUrl(cb.controller, cb.action)) + "\"");
                }
                else
                {
                    sb.Append(" data-kind=\"text\"");
                }
                sb.Append(">" + Html(column.title) + "</th>");
            }
            // The body is left empty for the script to fill.
            sb.Append("</tr></thead><tbody></tbody></table>" + Environment.NewLine);
            if (grid.usePager) sb.Append("<div class=\"grid-pager\"></div>" + Environment.NewLine);
            sb.Append("</div>");
            // Only lanravia.js is returned; jQuery comes from GetRequiredScriptList.
            return new KeyValuePair<List<string>, string>(new List<string> { PageScript }, sb.ToString());
        }

        /// <summary>
        /// 表单：表单项（id 与 name 均为表单项名称）以 model 的值填写，连同记录的 id 提交到表单的接口
        /// </summary>
        public static KeyValuePair<List<string>, string> ToSetHtml(FormValidator form, object model)
        {
            var sb = new StringBuilder();
            // postParam is appended as the query string, so controller Link, action Save and
            // postParam id=5 on site 3 post to /api/3/Link/Save?id=5 at the root.
            var url = ApiUrl(form.postController, form.postAction) + (string.IsNullOrEmpty(form.postParam) ? "" : "?" + form.postParam);
            sb.Append("<form class=\"lanravia-form\" method=\"post\" lang=\"" + Attr(form.language) + "\" data-url=\"" + Attr(url) + "\">" + Environment.NewLine);
            // The record ID is read by case-insensitive name and sent as the hidden id field; a
            // model without ID sends an empty value.
            sb.Append("<input type=\"hidden\" name=\"id\" value=\"" + Attr(Value(model.Get("ID"))) + "\" />" + Environment.NewLine);
            sb.Append("<fieldset><legend>" + Html(form.title) + "</legend>" + Environment.NewLine);
            foreach (var item in form.formValidatorArray)
            {
                var value = Value(model.Get(item.name));
                // The default applies only when the model value is empty, so a stored 0 or False
                // is kept.
                if (value == "" && item.defaultValue != null) value = item.defaultValue;
                // Each field uses its name as both name and id, which GetBindScript selectors such
                // as #LinkChannelId rely on.
                var attrs = " name=\"" + Attr(item.name) + "\" id=\"" + Attr(item.name) + "\"" + (item.disabled ? " disabled=\"disabled\"" : "");
                // Hidden fields still post their value but get no label or tip.
                if (!item.display)
                {
                    sb.Append("<input type=\"hidden\"" + attrs + " value=\"" + Attr(value) + "\" />" + Environment.NewLine);
                    continue;
                }
                // A non-empty onEmpty marks the label as required with an asterisk.
                sb.Append("<div class=\"form-item\"><label for=\"" + Attr(item.name) + "\">" + Html(item.title)
                    + (string.IsNullOrEmpty(item.onEmpty) ? "" : " <em>*</em>") + "</label> ");
                var tip = item.onShow;
                if (item.control == DoNetControl.Datalist)
                {
                    // onShow 为 "是的文字|否的文字"
                    var labels = (item.onShow ?? "").Split('|');
                    // Bool values convert to "True" and "False", which are the option keys here,
                    // so a stored bool selects its label; onShow "Yes|No" gives True→Yes and
                    // False→No.
                    var choices = new Dictionary<string, string> { { true.ToString(), labels[0] }, { false.ToString(), labels.Length > 1 ? labels[1] : "" } };
                    sb.Append(Select(attrs, choices, value, null));
                    // onShow is spent on the labels, so the tip shows onFocus instead.
                    tip = item.onFocus;
                }
                else if (IsSelect(item.control))
                {
                    // Choices come from param, and onShow labels the empty option when the value
                    // matches none of them.
                    sb.Append(Select(attrs, GetChoices(item.param), value, item.onShow));
                }
                else if (item.control == DoNetControl.textarea || item.control == DoNetControl.textareaBasic || item.control == DoNetControl.editor)
                {
                    // The value is HTML-encoded as element text.
                    sb.Append("<textarea" + attrs + " rows=\"5\" cols=\"60\">" + Html(value) + "</textarea>");
                }
                else
                {
                    // number gets a number input; every other control, including the text variants
                    // and image, gets a text input.
                    sb.Append("<input type=\"" + (item.control == DoNetControl.number ? "number" : "text") + "\"" + attrs + " value=\"" + Attr(value) + "\" size=\"60\" />");
                    // 图片：路径框旁的文件选择，选中即上传，返回的地址填入路径框
                    if (item.control == DoNetControl.image)
                        sb.Append(" <input type=\"file\" accept=\"image/*\" class=\"form-upload\" data-for=\"" + Attr(item.name) + "\" data-url=\"" + Attr(ApiUrl("FileUpload", "UploadImage")) + "\" />");
                }
                // Each visible field ends with a tip span, even when the tip is empty.
                sb.Append(" <span class=\"tip\">" + Html(tip) + "</span></div>" + Environment.NewLine);
            }
            sb.Append("</fieldset>" + Environment.NewLine + "<button type=\"submit\">" + Html(form.submitTitle) + "</button>" + Environment.NewLine + "</form>");
            return new KeyValuePair<List<string>, string>(new List<string> { PageScript }, sb.ToString());
        }

        /// <summary>
        /// 当前请求的站点标识：路由的 webId（Manager/{webId}/... 与 api/{webId}/...）
        /// </summary>
        public static long CurrentWebId()
        {
            var request = HttpContext.Current?.Request;
            if (request == null) return 0;
            var value = request.RequestContext?.RouteData?.Values["webId"];
            // A missing or non-numeric webId gives 0, as does running with no request.
            return long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out var webId) ? webId : 0;
        }

        private static string PageUrl(string controller, string action)
        {
            return ScriptHelper.ToAbsolute("~/Manager/" + CurrentWebId() + "/" + controller + "/" + action);
        }

        private static string ApiUrl(string controller, string action)
        {
            // With webId 3 at the root, controller Link and action List give /api/3/Link/List,
            // matching the api route.
            return ScriptHelper.ToAbsolute("~/api/" + CurrentWebId() + "/" + controller + "/" + action);
        }

        private static bool IsSelect(DoNetControl control)
        {
            // Only these four controls render as selects; Datalist is handled separately.
            return control == DoNetControl.select2 || control == DoNetControl.Select || control == DoNetControl.SelectChannel || control == DoNetControl.linkage;
        }

        /// <summary>
        /// 选项：字典，或文本（JSON 对象，或以逗号、竖线分隔的选项）
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> GetChoices(object param)
        {
            if (param is IDictionary dic)
            {
                // Dictionary keys and values are turned into strings through Value, so keys
                // compare with the string field value.
                foreach (DictionaryEntry e in dic) yield return new KeyValuePair<string, string>(Value(e.Key), Value(e.Value));
            }
            else if (param is string s && s.Trim().Length > 0)
            {
                // Text starting with { is passed to TranslateHelper.GetTable; otherwise "a, b|a"
                // yields keys and texts a and b, trimmed, without blanks or repeats. Any other
                // param type yields no choices.
                var table = s.Trim().StartsWith("{") ? TranslateHelper.GetTable(s) : s.Split(',', '|').Select(m => m.Trim()).Where(m => m.Length > 0).Distinct().ToDictionary(m => m, m => m);
                foreach (var e in table) yield return e;
            }
        }

        /// <summary>
        /// 下拉框；值不在选项中时先给一个空选项（提示 emptyTitle），要求选择
        /// </summary>
        private static string Select(string attrs, IEnumerable<KeyValuePair<string, string>> choices, string value, string emptyTitle)
        {
            // The choices are read into a list once because they may be a lazy sequence, and the
            // list is read twice below.
            var list = choices.ToList();
            var sb = new StringBuilder("<select" + attrs + ">");
            // If the value is "2" and the keys are "1" and "3", an empty selected option is added
            // ahead of them, so nothing real is preselected.
            if (!list.Any(m => m.Key == value)) sb.Append("<option value=\"\" selected=\"selected\">" + Html(emptyTitle ?? "") + "</option>");
            foreach (var choice in list)
                sb.Append("<option value=\"" + Attr(choice.Key) + "\"" + (choice.Key == value ? " selected=\"selected\"" : "") + ">" + Html(choice.Value) + "</option>");
            return sb.Append("</select>").ToString();
        }

        private static string Value(object value)
        {
            // Dates are formatted by TimeHelper.FormatTime; everything else uses invariant
            // culture, so 1.5 stays "1.5".
            if (value is DateTime time) return TimeHelper.FormatTime(time);
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
        }

        private static string Attr(string s)
        {
            // Null becomes an empty string before encoding, here and in Html.
            return HttpUtility.HtmlAttributeEncode(s ?? "");
        }

        private static string Html(string s)
        {
            return HttpUtility.HtmlEncode(s ?? "");
        }
    }
}
