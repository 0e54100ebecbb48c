/*
 * Reads named fields from the current request's form or query string and parses them as whole
 * numbers, number lists or yes/no values. On missing or bad input it returns a default or an empty
 * list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// 读取当前请求提交的表单字段
    /// </summary>
    public static class PostHelper
    {
        private static string Get(string name)
        {
            return HttpContext.Current?.Request?.Form[name];
        }

        /// <summary>
        /// 整数；没有或无法解析时返回 def
        /// </summary>
        public static int GetInt(string name, int def = 0)
        {
            // The value is trimmed and parsed with invariant culture, so " 12 " gives 12, while
            // "1.5" or "" gives def.
            return int.TryParse((Get(name) ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : def;
        }

        /// <summary>
        /// 长整数；没有或无法解析时返回 def
        /// </summary>
        public static long GetLong(string name, long def = 0)
        {
            return ToLong(Get(name), def);
        }

        /// <summary>
        /// Shared by the form and query-string readers so both parse the same way.
        /// </summary>
        internal static long ToLong(string s, long def)
        {
            return long.TryParse((s ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : def;
        }

        /// <summary>
        /// 以 separator 分隔的长整数列表（如 "1,2,3"），跳过无法解析的项；没有时为空列表
        /// </summary>
        public static List<long> GetLongList(string name, char separator)
        {
            var list = new List<long>();
            // With separator ',' the text "1,,x, 3" gives [1, 3]: empty entries are dropped and x
            // fails to parse.
            foreach (var s in (Get(name) ?? "").Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)) list.Add(value);
            }
            return list;
        }

        /// <summary>
        /// 是否：true、1、on 为是，false、0、off 为否；没有或无法识别时返回 def
        /// </summary>
        public static bool GetBool(string name, bool def = false)
        {
            // The value is lower-cased first, so "ON" and "True" both count as true.
            var s = (Get(name) ?? "").Trim().ToLowerInvariant();
            if (s == "true" || s == "1" || s == "on") return true;
            if (s == "false" || s == "0" || s == "off") return false;
            return def;
        }
    }

    /// <summary>
    /// 读取当前请求地址中的参数
    /// </summary>
    public static class GetHelper
    {
        /// <summary>
        /// 长整数；没有或无法解析时返回 def
        /// </summary>
        public static long GetLong(string name, long def = 0)
        {
            // With no current request the value is null and def is returned.
            return PostHelper.ToLong(HttpContext.Current?.Request?.QueryString[name], def);
        }
    }
}
