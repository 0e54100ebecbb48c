/*
 * Turns a site's JSON translation table into a dictionary and looks text up in it. The original
 * text is returned whenever the table, the text or its entry is missing or empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// 站点的翻译表（WebInfo 的 *Translate）：JSON 对象，原文 → 译文
    /// </summary>
    public static class TranslateHelper
    {
        /// <summary>
        /// 解析翻译表；为空或不是 JSON 对象时返回空表
        /// </summary>
        public static Dictionary<string, string> GetTable(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return new Dictionary<string, string>();
            try
            {
                // A JSON null literal deserializes to null, so it falls back to an empty table as
                // well.
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(json) ?? new Dictionary<string, string>();
            }
            catch (JsonException)
            {
                // Malformed text, or JSON that is not an object of strings such as an array,
                // raises a JsonException and yields an empty table.
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// 表中有原文时返回译文，否则原样返回
        /// </summary>
        public static string Translate(this Dictionary<string, string> table, string text)
        {
            if (table == null || string.IsNullOrEmpty(text)) return text;
            // An entry mapped to an empty string counts as untranslated, so {"Save":""} leaves
            // "Save" unchanged.
            return table.TryGetValue(text, out var value) && !string.IsNullOrEmpty(value) ? value : text;
        }
    }
}
