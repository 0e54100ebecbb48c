/*
 * Maps the link-channel entity to its database table and wraps basic create, read, update and
 * delete operations for it. ModelCreating sets the table name, key, column rules and the required
 * link to a web-info record. The static methods pass writes to WriteContext and reads to the
 * inherited GetAllList, returning its results with little change. GetDataColumn gives the
 * front-end table a fixed list of column names, each with a flag.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Lanravia.DAL
{
    /// <summary>
    /// 友情链接-  栏目管理-服务类
    /// </summary>
    public class LinkChannelServices : MySystemData.MySystemDataServiceBase<LinkChannel>
    {
        /// <summary> 
        /// 获取数据表名
        /// </summary>
        public static string TableName()
        {
            // The table name is looked up by the model type's short name, so renaming the
            // LinkChannel class changes the key passed to LinkChannelTypeManager.
            return LinkChannelTypeManager.GetTable(typeof(Models.LinkChannel).Name);
        }

        /// <summary>
        /// 重写上下文构架方法
        /// </summary>
        public override void ModelCreating(System.Data.Entity.DbModelBuilder builder)
        {
            builder.Entity<LinkChannel>().ToTable(TableName());
            // ID is both the primary key and indexed, which serves the ID lookups and deletes
            // further down.
            builder.Entity<LinkChannel>().HasKey(m => m.ID).HasIndex(m => m.ID);
            builder.Entity<LinkChannel>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<LinkChannel>().Property(m => m.WebInfoId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            // Title and the IP columns are the only columns here with a maximum length: 200
            // characters for Title and 50 for each IP.
            builder.Entity<LinkChannel>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<LinkChannel>().Property(m => m.LinkChannelDisplay).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasEnumColumnType().HasDefaultValue(0);
            builder.Entity<LinkChannel>().Property(m => m.Count).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<LinkChannel>().Property(m => m.Param).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<LinkChannel>().Property(m => m.Comment).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);

           
            builder.Entity<LinkChannel>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<LinkChannel>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<LinkChannel>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<LinkChannel>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

            // Each channel must reference a WebInfo row through WebInfoId. Deleting that WebInfo
            // cascades and removes its channels. WithMany() is given no collection, so WebInfo has
            // no navigation back to its channels.
            builder.Entity<LinkChannel>().HasRequired(x => x.WebInfo).WithMany().HasForeignKey(f => f.WebInfoId).WillCascadeOnDelete(true);

        }
        /// <summary>
        /// 获取前台Table的列头信息
        /// </summary>
        public static Dictionary<String, bool> GetDataColumn()
        {
            // Keys match the property names configured in ModelCreating. ID is the only entry
            // flagged true.
            return new Dictionary<String, bool>() {
                {"ID",         true},
                {"WebInfoId",false},
                {"Title",false},
                {"LinkChannelDisplay",false},
                {"Count",false },
                {"Param",false},
                {"Comment",false},
                {"AddTime",false},
                {"AddIp",false},
                {"LastTime",false},
                {"LastIp",false}
            };
        }
        #region 新增、删除、修改、获取Model等方法
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static Int64 Insert(LinkChannel model)
        {
            // The ID is read from the model after InsertEntity succeeds, so any key set during the
            // insert is what the caller gets back; -1 is returned instead when the insert reports
            // failure.
            if (WriteContext.InsertEntity(model) == true)
                return model.ID;
            else
                return -1;
        }
        /// <summary>
        /// 批量添加
        /// </summary>
        public static bool Insert(IList<LinkChannel> list)
        {
            return WriteContext.InsertListEntity(list);
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(LinkChannel model)
        {
            return WriteContext.UpdateEntity(model);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public static bool DeletebyId(Int64 id)
        {
            // The predicate is passed as an expression, so the match on ID is left to WriteContext
            // rather than evaluated here.
            return WriteContext.DeleteEntity<LinkChannel>(model => model.ID == id);
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="idlist">要删除的id序列</param>
        public static bool DeleteList(IList<Int64> idlist)
        {
            // idlist is captured in the expression and tested with Contains, so an empty list
            // matches no rows.
            return WriteContext.DeleteEntity<LinkChannel>(model => idlist.Contains(model.ID));
        }
        /// <summary>
        /// 获取指定ID的Model对象
        /// </summary>
        public static Lanravia.Models.LinkChannel GetModelbyId(Int64 Id)
        {
            // Filters on ID through the inherited GetAllList and returns the first element. A null
            // or empty result, for example an unknown ID, gives null rather than an exception.
            var t = GetAllList(1, m => m.ID == Id, m => m.ID, false);
            if (t != null && t.Count > 0)
                return t[0];
            else
                return null;
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        public static bool Update(IList<LinkChannel> list)
        {
            // The whole list goes to WriteContext in one call, and its result is returned
            // unchanged.
            return WriteContext.UpdateListEntity(list);
        }
        
        #endregion
    }
}
