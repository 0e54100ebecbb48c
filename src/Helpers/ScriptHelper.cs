/*
 * Produces script markup for admin pages: script tags for a list of paths, a variable holding the
 * main-page address, a jQuery ready wrapper and event bindings. It also resolves ~/ paths against
 * the application's virtual root.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// 页面脚本
    /// </summary>
    public static class ScriptHelper
    {
        /// <summary>
        /// 脚本引用标签；"~/" 开头的路径按程序根目录解析
        /// </summary>
        public static string GetScriptPath(IEnumerable<string> list)
        {
            var sb = new StringBuilder();
            if (list == null) return string.Empty;
            foreach (var path in list)
            {
                if (string.IsNullOrWhiteSpace(path)) continue;
                // Each path is resolved first and then attribute-encoded; blank entries were
                // skipped above.
                sb.Append("<script type=\"text/javascript\" src=\"" + HttpUtility.HtmlAttributeEncode(ToAbsolute(path)) + "\"></script>" + Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 后台页面通常在框架页 url 中打开。这里没有框架页：页面单独打开也照常工作，
        /// 脚本只记下框架页地址（lanravia.js 在无处可退时回到它）
        /// </summary>
        public static string GetInIframeScript(string url)
        {
            // The address is written as a JSON string literal, so quotes in it are escaped and
            // null becomes an empty string.
            return "<script type=\"text/javascript\">var Lanravia_MainUrl = " + JsonHelper.ToJsonString(url ?? "") + ";</script>" + Environment.NewLine;
        }

        /// <summary>
        /// 页面加载后执行的脚本
        /// </summary>
        public static string GetJqueryScript(string code)
        {
            // Needs jQuery loaded beforehand, which GetRequiredScriptList(true) puts first.
            return "<script type=\"text/javascript\">" + Environment.NewLine + "$(function () {" + Environment.NewLine + code + Environment.NewLine + "});" + Environment.NewLine + "</script>";
        }

        /// <summary>
        /// 给 selector 选中的元素绑定事件 eventName，this 为该元素（表单项的 id 即其名称，如 #LinkChannelId）
        /// </summary>
        public static string GetBindScript(string selector, string eventName, string code)
        {
            // The selector and event name are JSON-encoded into string literals, while code is
            // inserted as is.
            return "$(" + JsonHelper.ToJsonString(selector) + ").on(" + JsonHelper.ToJsonString(eventName) + ", function () {" + Environment.NewLine + code + Environment.NewLine + "});";
        }

        /// <summary>
        /// 程序内路径（~/...）转为网站路径
        /// </summary>
        public static string ToAbsolute(string path)
        {
            if (path == null || !path.StartsWith("~/")) return path;
            // With the application at /site, ~/a.js becomes /site/a.js; at the root the trimmed
            // "/" is empty and the result is /a.js.
            return (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/') + path.Substring(1);
        }
    }
}
