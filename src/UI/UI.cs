/*
 * Extension helpers that move values between model objects and the posted form, driven by the
 * field names listed in form items, plus option lists built from enum names. SetChangeValue copies
 * by reflection from one instance to another; GetPostValue reads the current request's form and
 * hands each posted string to model.Set for conversion.
 */
using Lanravia.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using static Lanravia.UIContextBase;

namespace Lanravia
{
    public static class UI
    {
        /// <summary>
        /// 只把表单项列出的字段（按表单项名称找属性）从 source 复制到 target；exceptNames 中的字段不复制
        /// </summary>
        public static T SetChangeValue<T>(this T target, T source, IEnumerable<FormValidatorItem> items, IEnumerable<string> exceptNames = null, bool ignoreCase = true)
        {
            // Any null argument returns target unchanged instead of throwing.
            if (target == null || source == null || items == null) return target;
            // With IgnoreCase an item named "title" finds a property Title; without it names must
            // match exactly.
            var flags = BindingFlags.Public | BindingFlags.Instance | (ignoreCase ? BindingFlags.IgnoreCase : 0);
            var except = new HashSet<string>(exceptNames ?? new string[0], ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
            foreach (var item in items)
            {
                if (item == null || string.IsNullOrEmpty(item.name) || except.Contains(item.name)) continue;
                // The property is found on target's runtime type and the same PropertyInfo then
                // reads source, so source must have that property's declaring type.
                var pi = target.GetType().GetProperty(item.name, flags);
                // Missing, read-only or write-only properties are skipped without error.
                if (pi == null || !pi.CanRead || !pi.CanWrite) continue;
                pi.SetValue(target, pi.GetValue(source));
            }
            return target;
        }

        /// <summary>
        /// 把当前请求提交的表单中表单项列出的字段（名称不区分大小写）按属性类型写入 model；没有提交的字段不变
        /// </summary>
        public static T GetPostValue<T>(T model, IEnumerable<FormValidatorItem> items)
        {
            var form = HttpContext.Current?.Request?.Form;
            if (model == null || items == null || form == null) return model;
            foreach (var item in items)
            {
                if (item == null || string.IsNullOrEmpty(item.name)) continue;
                var value = form[item.name];
                // form[name] is null only when the field was not posted; an empty posted value is
                // still written.
                if (value != null) model.Set(item.name, value);
            }
            return model;
        }

        /// <summary>
        /// 控件选项（键、值均为名称）
        /// </summary>
        public static Dictionary<string, string> GetDoNetControlList()
        {
            return GetNameList<DoNetControl>();
        }

        /// <summary>
        /// 验证类型选项（键、值均为名称）
        /// </summary>
        public static Dictionary<string, string> GetFormValidTypeList()
        {
            return GetNameList<FormValidType>();
        }

        /// <summary>
        /// 常用正则选项（键、值均为名称）
        /// </summary>
        public static Dictionary<string, string> GetValidTypeList()
        {
            return GetNameList<RegexEnum>();
        }

        private static Dictionary<string, string> GetNameList<TEnum>()
        {
            return System.Enum.GetNames(typeof(TEnum)).ToDictionary(m => m, m => m);
        }
    }
}
