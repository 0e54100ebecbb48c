/*
 * Reads and writes public instance properties by case-insensitive name, converting values between
 * form strings and property types. Get returns a fallback when the property is missing, unreadable
 * or null. Set converts by the same rules and reports failure by returning false instead of
 * throwing.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Lanravia
{
    /// <summary>
    /// 按名称读写对象的属性（名称不区分大小写）
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// 取属性值；没有该属性或值为 null 时返回 def
        /// </summary>
        public static object Get(this object model, string name, object def = null)
        {
            var pi = GetProperty(model, name);
            if (pi == null || !pi.CanRead) return def;
            return pi.GetValue(model) ?? def;
        }

        /// <summary>
        /// 取属性值并转换为 def 的类型
        /// </summary>
        public static T Get<T>(this object model, string name, T def)
        {
            // The fallback goes through the conversion too: a string property holding "5" read
            // with def 0 gives 5, and a null value with a null def becomes default(T).
            return (T)ChangeType(Get(model, name, (object)def), typeof(T));
        }

        /// <summary>
        /// 设置属性值，按属性类型转换；没有该属性或无法转换时返回 false
        /// </summary>
        public static bool Set(this object model, string name, object value)
        {
            var pi = GetProperty(model, name);
            if (pi == null || !pi.CanWrite) return false;
            try
            {
                pi.SetValue(model, ChangeType(value, pi.PropertyType));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static PropertyInfo GetProperty(object model, string name)
        {
            if (model == null || string.IsNullOrEmpty(name)) return null;
            return model.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        private static object ChangeType(object value, Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            // Null, or an empty string for a non-string type, becomes the type's default, so ""
            // gives 0 for int and null for int?.
            if (value == null || (value is string e && e.Length == 0 && t != typeof(string)))
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (t.IsInstanceOfType(value)) return value;
            var s = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            // 枚举中有只差大小写的名称（text、Text），先按原样匹配
            if (t.IsEnum) return System.Enum.Parse(t, s, !System.Enum.IsDefined(t, s));
            if (t == typeof(bool))
            {
                // 复选框提交 "on"，也接受 "1"
                if (s == "1" || s.Equals("on", StringComparison.OrdinalIgnoreCase)) return true;
                if (s == "0") return false;
                // bool.Parse accepts "true" or "false" in any case and throws for anything else,
                // which Set turns into false.
                return bool.Parse(s);
            }
            // Strings are built from the untrimmed value, keeping surrounding spaces.
            if (t == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }
    }
}
