/*
 * Wraps the process-wide default MemoryCache with one-hour absolute expiry, prefix removal and
 * get-or-compute.
 */
using System;
using System.Linq;
using System.Runtime.Caching;

namespace Lanravia
{
    /// <summary>
    /// 内存缓存
    /// </summary>
    public static class CacheHelper
    {
        private static readonly MemoryCache Cache = MemoryCache.Default;

        public static object Get(string key)
        {
            return Cache.Get(key);
        }

        public static void Set(string key, object value)
        {
            // MemoryCache rejects null values, so a null value clears the key instead.
            if (value == null) Remove(key);
            else Cache.Set(key, value, DateTimeOffset.Now.AddHours(1));
        }

        public static void Remove(string key)
        {
            Cache.Remove(key);
        }

        /// <summary>
        /// 删除以 prefix 开头的缓存
        /// </summary>
        public static void RemoveStart(string prefix)
        {
            // Keys are copied to a list before removal so the cache is not changed while it is
            // being enumerated.
            foreach (var key in Cache.Select(m => m.Key).Where(k => k.StartsWith(prefix)).ToList())
                Cache.Remove(key);
        }

        public static T GetOrSet<T>(string key, Func<T> fun)
        {
            var value = Cache.Get(key);
            // A missing entry, or one of another type, leads to computing; since null results are
            // not stored, a function returning null runs on every call.
            if (value is T cached) return cached;
            var result = fun();
            Set(key, result);
            return result;
        }
    }
}
