/*
 * Maps WebInfoLinkChannel onto its lowercase table and offers static insert, update, delete and
 * by-ID lookup calls, in the same pattern as LinkServices. No relationship is configured here, so
 * the mapping covers only the channel's own columns. Deleting a channel also calls into
 * WebInfoLinkConfigServices to clear that channel's form settings.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Lanravia.DAL
{

    public partial class WebInfoLinkChannelServices : MySystemDataServiceBase<WebInfoLinkChannel>
    {
        //获取实体类对应的表名
        public static string TableName()
        {
            // Resolves to "webinfolinkchannel": the type name with an empty prefix, lowercased.
            return LinkChannelTypeManager.GetTable(typeof(WebInfoLinkChannel).Name);
        }
        //Fluent API方式配置数据库模型结构
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<WebInfoLinkChannel>().ToTable(TableName());
            builder.Entity<WebInfoLinkChannel>().HasKey(m => m.ID);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            // Title is capped at 50 characters, which is shorter than the 200 allowed for title in
            // the Link table.
            builder.Entity<WebInfoLinkChannel>().Property(m => m.Title).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.Comment).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.Count).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.AddTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.AddIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.LastTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoLinkChannel>().Property(m => m.LastIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
          
        }
        //获取表结构
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Columns are listed in the same order as the mapping, and only "ID" is marked true as
            // the key.
            return new Dictionary<string, bool>()
            {  //字段名,true为主ID/false
                {"ID",true},{"Title",false},{"Comment",false},{"Count",false},{"AddTime",false},{"AddIp",false},{"LastTime",false},{"LastIp",false}
            };
        }
        /// <summary>
        /// //插入数据
        /// </summary>
        public static long Insert(WebInfoLinkChannel model)
        {
            // A failed insert returns -1. Otherwise the model's ID is returned as it stands after
            // InsertEntity returns true.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            return -1;
        }
        /// <summary>
        /// //插入数据
        /// </summary>
        /// <param name="list">插入集合</param>
        public static bool InsertList(IList<WebInfoLinkChannel> list)
        {
            return WriteContext.InsertListEntity(list);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(WebInfoLinkChannel model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(IList<WebInfoLinkChannel> list)
        {
            return WriteContext.UpdateListEntity(list);
        }
        /// <summary>
        /// 根据ID删除记录
        /// </summary>
        /// <param name="id">唯一标识</param>
        public static bool DeletebyId(long id)
        {
            //删除配置
            WebInfoLinkConfigServices.DeleteList(li => li.LinkChannelId == id);
            // Config rows are removed first so that none are left with a LinkChannelId pointing at
            // a deleted channel. The result of that first delete is discarded, so the return value
            // reflects only the channel delete.
            return WriteContext.DeleteEntity<WebInfoLinkChannel>(model => model.ID == id);
        }
        /// <summary>
        /// 根据ID获取记录
        /// </summary>
        /// <param name="Id">唯一标识</param>
        public static WebInfoLinkChannel GetModelbyId(Int64 Id)
        {
            // Matches on ID and returns the first row found, or null when there is none.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }
    }
}
