/*
 * Wraps a typed per-row function as an untyped one, so columns over any model type can be
 * evaluated the same way; FlexiGrid.ToResultJson calls Exe once per row and column.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 表格单元格的取值函数
    /// </summary>
    public class GridServiceFun
    {
        public delegate object ServiceExeFun<T>(T model);

        private readonly Func<object, object> fun;

        private GridServiceFun(Func<object, object> fun)
        {
            this.fun = fun;
        }

        public static GridServiceFun Creat<T>(ServiceExeFun<T> fun)
        {
            // The cast to T happens on every call, so a row of an incompatible type throws
            // InvalidCastException at evaluation time.
            return new GridServiceFun(m => fun((T)m));
        }

        /// <summary>
        /// 对一行数据求值
        /// </summary>
        public object Exe(object model)
        {
            return fun(model);
        }
    }
}
