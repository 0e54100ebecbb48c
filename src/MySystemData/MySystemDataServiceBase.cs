using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.MySystemData
{
    /// <summary>
    /// 数据服务基类：每个服务映射自己的实体，并通过静态方法读写
    /// </summary>
    public abstract class MySystemDataServiceBase<T> where T : class, IModels
    {
        /// <summary>
        /// 列默认值类型
        /// </summary>
        public static readonly string ColumnType_LimitText = "LimitText";
        public static readonly string ColumnType_LongText = "LongText";
        public static readonly string ColumnType_DateTime = "DateTime";

        public static bool IsUnicode { get { return MyDataHelperAbstract.IsUnicode; } }

        /// <summary>
        /// 写入上下文
        /// </summary>
        public static readonly WriteContext WriteContext = new WriteContext();

        /// <summary>
        /// Fluent API 映射，由 MySystemDbContext 收集
        /// </summary>
        public abstract void ModelCreating(DbModelBuilder builder);

        /// <summary>
        /// 分页列表，pageIndex 从 1 开始
        /// </summary>
        public static IList<T> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<T, object>> linqOrder = null, bool isDesc = false, Expression<Func<T, bool>> linqWhere = null)
        {
            return GetAllList(pageSize, pageIndex, out doCount, ToOrder(linqOrder, isDesc), linqWhere);
        }

        /// <summary>
        /// 分页列表，排序字典的值为是否倒序，键按优先顺序
        /// </summary>
        public static IList<T> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<T, object>>, bool> linqOrder, Expression<Func<T, bool>> linqWhere = null)
        {
            using (var db = new MySystemDbContext())
            {
                var query = Where(db, linqWhere);
                doCount = query.Count(); // LongCount 会生成 SQLite 没有的 BigCount
                var ordered = Order(query, linqOrder);
                if (pageIndex < 1) pageIndex = 1;
                if (pageSize > 0) ordered = ordered.Skip((pageIndex - 1) * pageSize).Take(pageSize);
                return ordered.ToList();
            }
        }

        /// <summary>
        /// 列表，count 为 0 时取全部
        /// </summary>
        public static IList<T> GetAllList(int count = 0, Expression<Func<T, bool>> linqWhere = null, Expression<Func<T, object>> linqOrder = null, bool isDesc = false)
        {
            return GetAllList(count, linqWhere, ToOrder(linqOrder, isDesc));
        }

        public static IList<T> GetAllList(int count, Expression<Func<T, bool>> linqWhere, Dictionary<Expression<Func<T, object>>, bool> linqOrder)
        {
            using (var db = new MySystemDbContext())
            {
                var ordered = Order(Where(db, linqWhere), linqOrder);
                if (count > 0) ordered = ordered.Take(count);
                return ordered.ToList();
            }
        }

        public static long GetCount(Expression<Func<T, bool>> linqWhere = null)
        {
            using (var db = new MySystemDbContext())
            {
                return Where(db, linqWhere).Count();
            }
        }

        public static bool DeleteList(Expression<Func<T, bool>> linqWhere)
        {
            return WriteContext.DeleteEntity(linqWhere);
        }

        private static Dictionary<Expression<Func<T, object>>, bool> ToOrder(Expression<Func<T, object>> linqOrder, bool isDesc)
        {
            var dic = new Dictionary<Expression<Func<T, object>>, bool>();
            if (linqOrder != null) dic.Add(linqOrder, isDesc);
            return dic;
        }

        private static IQueryable<T> Where(MySystemDbContext db, Expression<Func<T, bool>> linqWhere)
        {
            IQueryable<T> query = db.Set<T>().AsNoTracking();
            foreach (var nav in MySystemDbContext.ReferenceNavigations(typeof(T)))
                query = query.Include(nav.Name);
            return linqWhere == null ? query : query.Where(linqWhere);
        }

        private static IQueryable<T> Order(IQueryable<T> query, Dictionary<Expression<Func<T, object>>, bool> linqOrder)
        {
            IOrderedQueryable<T> ordered = null;
            foreach (var item in linqOrder ?? new Dictionary<Expression<Func<T, object>>, bool>())
            {
                var key = Unbox(item.Key);
                var method = (ordered == null ? "OrderBy" : "ThenBy") + (item.Value ? "Descending" : "");
                ordered = (IOrderedQueryable<T>)query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), method,
                    new[] { typeof(T), key.ReturnType }, (ordered ?? query).Expression, Expression.Quote(key)));
            }
            // Skip needs a stable order
            return ordered ?? query.OrderBy(m => 1);
        }

        /// <summary>
        /// m => (object)m.ID 去掉装箱，EF 才能按原类型排序
        /// </summary>
        private static LambdaExpression Unbox(Expression<Func<T, object>> key)
        {
            var body = key.Body is UnaryExpression u && u.NodeType == ExpressionType.Convert ? u.Operand : key.Body;
            return Expression.Lambda(body, key.Parameters);
        }
    }
}
