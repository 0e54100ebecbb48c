using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    /// <summary>
    /// 频道类型接口实现
    /// </summary>
    public class WebInfoLinkChannelServices : MySystemDataServiceBase<WebInfoLinkChannel>
    {
        #region 数据表名

        /// <summary>
        /// 获取表名
        /// </summary>
        /// <returns></returns>
        public static string TableName()
        {
            // The table name is resolved from the entity type's name through
            // LinkChannelTypeManager, so renaming the WebInfoLinkChannel class changes the table
            // it maps to.
            return LinkChannelTypeManager.GetTable(typeof(WebInfoLinkChannel).Name);
        }

        /// <summary>
        /// 定义数据表结构
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The mapping must use the same TableName() as the rest of this service, otherwise the
            // model and the queries point at different tables.
            builder.Entity<WebInfoLinkChannel>().ToTable(TableName());
            builder.Entity<WebInfoLinkChannel>().HasKey(m => m.ID)									//主键
                .HasIndex(m => m.ID);                                                               //索引
            builder.Entity<WebInfoLinkChannel>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();        //不可以为空
            // Title and the two address columns are capped at 200 and 50 characters; longer values
            // will not fit the column.
            builder.Entity<WebInfoLinkChannel>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.Count).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.Comment).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
        }

        /// <summary>
        /// 获取数据字段
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, bool> GetDataColumn()
        {

            // Column map keyed by property name; the true flag is set only on ID, matching the key
            // declared in ModelCreating, so the two must be kept in step when columns change.
            return new Dictionary<string, bool>()
                .AddProperty<WebInfoLinkChannel>(m => m.ID, true)
                .AddProperty<WebInfoLinkChannel>(m => m.Title)
                .AddProperty<WebInfoLinkChannel>(m => m.Count)
                .AddProperty<WebInfoLinkChannel>(m => m.Comment)
                .AddProperty<WebInfoLinkChannel>(m => m.AddTime)
                .AddProperty<WebInfoLinkChannel>(m => m.AddIp)
                .AddProperty<WebInfoLinkChannel>(m => m.LastTime)
                .AddProperty<WebInfoLinkChannel>(m => m.LastIp);
        }

        #endregion

        #region 增
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="model"></param>
        /// <returns>添加失败返回 -1 成功返回新增加数据的主键</returns>
        public static long Insert(WebInfoLinkChannel model)
        {
            bool result = WriteContext.InsertEntity(model);

            // Returns the key from the model after the insert, so the ID is only meaningful once
            // InsertEntity reports success; -1 marks failure and is never a valid key to pass on.
            if (result)
                return model.ID;
            else
                return -1;
        }

        /// <summary>
        /// 批量增加数据
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool Insert(IList<WebInfoLinkChannel> list)
        {
            // The whole batch goes through one WriteContext call and yields a single success flag,
            // with no per-item result.
            return WriteContext.InsertListEntity(list);
        }
        #endregion

        #region 改
        /// <summary>
        /// 编辑保存数据
        /// </summary>
        /// <param name="model"></param>
        public static bool Update(WebInfoLinkChannel model)
        {
            return WriteContext.UpdateEntity(model);
        }
        #endregion

        #region 删
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="id"></param>
        public static bool DeletebyId(long id)
        {
            return WriteContext.DeleteEntity<WebInfoLinkChannel>(model => model.ID == id);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // The ID list is captured into the delete predicate; an empty list matches no rows.
            return WriteContext.DeleteEntity<WebInfoLinkChannel>(model => idlist.Contains(model.ID));
        }
        #endregion

        #region 查
        /// <summary>
        /// 根据ID获取模型数据
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public static WebInfoLinkChannel GetModelbyId(long Id)
        {
            // Fetches at most one row (the first argument caps the count) filtered to this ID; a
            // missing ID returns null rather than throwing, so callers must check for null.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID, false);

            if (list != null && list.Count > 0)
                return list[0];
            else
                return null;
        }
        #endregion

        #region 修改
        /// <summary>
        /// 批量修改
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool Update(IList<WebInfoLinkChannel> list)
        {
            return WriteContext.UpdateListEntity(list);
        }
        #endregion
    }
}
