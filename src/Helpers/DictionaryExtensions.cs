/*
 * Null-tolerant dictionary lookups that return a fallback or an empty string.
 */
using System.Collections.Generic;

namespace Lanravia
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// 取键对应的值，键不存在时返回 def
        /// </summary>
        public static TValue Lanravia_GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dic, TKey key, TValue def = default(TValue))
        {
            // Dictionary.TryGetValue throws on a null key, so a null dictionary or key returns def
            // directly.
            if (dic == null || key == null) return def;
            return dic.TryGetValue(key, out var value) ? value : def;
        }

        /// <summary>
        /// 取键对应的值的文本，键不存在时返回空字符串
        /// </summary>
        public static string GetStringValue<TKey, TValue>(this IDictionary<TKey, TValue> dic, TKey key)
        {
            // A missing key and a null stored value both give an empty string.
            return dic.Lanravia_GetOrDefault(key)?.ToString() ?? string.Empty;
        }
    }
}
