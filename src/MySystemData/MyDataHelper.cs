/*
 * Provides helpers for entity mapping and querying. These are a process-wide Unicode flag, mapping
 * extensions that keep fluent chains compiling for non-text columns, and a collector of property
 * names. It also has expression helpers that join filters into one lambda EF can translate, and a
 * reflection-based copy of property values between models.
 */
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.MySystemData
{
    /// <summary>
    /// Holds the static, mutable IsUnicode flag. A change affects every reader afterwards,
    /// including MySystemDataServiceBase.IsUnicode.
    /// </summary>
    public abstract class MyDataHelperAbstract
    {
        /// <summary>
        /// 文本列是否使用 Unicode
        /// </summary>
        public static bool IsUnicode = true;
    }

    /// <summary>
    /// 映射的链式扩展
    /// </summary>
    public static class MyModelConfigurationExtensions
    {
        /// <summary>
        /// 非文本列没有 Unicode 之分，原样返回以便链式调用
        /// </summary>
        public static T IsUnicode<T>(this T property, bool isUnicode) where T : PrimitivePropertyConfiguration
        {
            // String configurations have their own instance IsUnicode, which C# prefers over this
            // extension, so only non-text properties reach here. It returns the same object so the
            // chain continues.
            return property;
        }

        /// <summary>
        /// 列默认值写在随程序发布的表结构（schema.sql）中
        /// </summary>
        public static T HasDefaultValue<T>(this T property, object value) where T : PrimitivePropertyConfiguration
        {
            // The value is ignored and nothing is recorded in the model. The property is returned
            // only so the chain continues.
            return property;
        }

        /// <summary>
        /// 枚举按 int 列存储
        /// </summary>
        public static T HasEnumColumnType<T>(this T property) where T : PrimitivePropertyConfiguration
        {
            // Sets the column's store type name to int on the given configuration.
            property.HasColumnType("int");
            return property;
        }
    }

}

// 管理类和数据服务都在 Lanravia 之下，在这里找这些扩展
namespace Lanravia
{
    public static class PropertyHelper
    {
        /// <summary>
        /// 加入属性名，isKey 标记主键
        /// </summary>
        public static Dictionary<string, bool> AddProperty<T>(this Dictionary<string, bool> dic, Expression<Func<T, object>> m, bool isKey = false)
        {
            // A value-type member such as m => m.ID is wrapped in a Convert to object, so the
            // operand is unwrapped before reading the member name.
            var body = m.Body is UnaryExpression u ? u.Operand : m.Body;
            // The cast throws when the body is not a member access, for example a method call. A
            // repeated name overwrites its earlier isKey flag.
            dic[((MemberExpression)body).Member.Name] = isKey;
            return dic;
        }
    }

    public static class MyExtensions
    {
        public static Expression<Func<T, bool>> True<T>()
        {
            // Neutral starting filter for And chains: True<T>().And(x) behaves like x.
            return m => true;
        }

        /// <summary>
        /// 合并条件：替换参数而不用 Invoke，EF 可以翻译
        /// </summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            // Keeps the left lambda's parameter. Every occurrence of the right lambda's parameter
            // is rewritten to it, so both bodies share one parameter.
            var parameter = left.Parameters[0];
            var body = new ReplaceParameter(right.Parameters[0], parameter).Visit(right.Body);
            // Example: m => m.Score > 1 joined with x => x.Active becomes m => m.Score > 1 &&
            // m.Active, with no Invoke node.
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, body), parameter);
        }

        /// <summary>
        /// 把源对象的值复制到新对象（主键不复制，由插入分配）
        /// </summary>
        public static T CopyToModel<T>(this IModels source, T target) where T : IModels
        {
            // Reads the readable properties of the source's runtime type. ID is skipped, so the
            // target keeps its own key.
            foreach (var p in source.GetType().GetProperties().Where(p => p.CanRead && p.Name != "ID"))
            {
                var t = typeof(T).GetProperty(p.Name);
                // Looks the name up on the declared T, not on the target's runtime type. A value
                // is copied only when that property is writable and its type can hold the source
                // value; all others are left untouched.
                if (t != null && t.CanWrite && t.PropertyType.IsAssignableFrom(p.PropertyType))
                    t.SetValue(target, p.GetValue(source));
            }
            // Returns the same target instance so the call can be chained.
            return target;
        }

        /// <summary>
        /// Rebuilds an expression tree with one parameter swapped for another; every other node is
        /// visited normally.
        /// </summary>
        private class ReplaceParameter : ExpressionVisitor
        {
            private readonly ParameterExpression from, to;
            public ReplaceParameter(ParameterExpression from, ParameterExpression to) { this.from = from; this.to = to; }
            /// <summary>
            /// Matches by reference, so a different parameter that happens to share the name is
            /// left alone.
            /// </summary>
            protected override Expression VisitParameter(ParameterExpression node) { return node == from ? to : base.VisitParameter(node); }
        }
    }
}
