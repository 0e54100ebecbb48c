using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Lanravia.Enum;

namespace Lanravia.DAL
{

    /// <summary>
    /// Data access for per-site links. It also configures the WebInfoLinkConfig table, which has no
    /// mapping of its own.
    /// </summary>
    public class WebInfoLinkServices : MySystemDataServiceBase<WebInfoLink>
    {
        //获取实体类对应的表名
        public static string TableName()
        {
            return LinkChannelTypeManager.GetTable(typeof(WebInfoLink).Name);
        }
        //Fluent API方式配置数据库模型结构
        public override void ModelCreating(DbModelBuilder builder)
        {
            // This becomes the lowercased "webinfolink" table while the prefix stays empty.
            builder.Entity<WebInfoLink>().ToTable(TableName());
            builder.Entity<WebInfoLink>().HasKey(m => m.ID);
            builder.Entity<WebInfoLink>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            builder.Entity<WebInfoLink>().Property(m => m.WebInfoId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebInfoLink>().Property(m => m.LinkChannelId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            // The title is capped at 200 characters. Translated copies must still fit, or the
            // insert fails.
            builder.Entity<WebInfoLink>().Property(m => m.Title).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);

            builder.Entity<WebInfoLink>().Property(m => m.Img).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Image).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Comment).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoLink>().Property(m => m.SortTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);

            // Text1 to Text5 are each capped at 50 characters.
            builder.Entity<WebInfoLink>().Property(m => m.Text1).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Text2).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Text3).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Text4).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Text5).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

            // The Url column is limited to 200 characters here, narrower than Link's 500.
            builder.Entity<WebInfoLink>().Property(m => m.Url).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);

            // The database default is false, unlike the model's default of true.
            builder.Entity<WebInfoLink>().Property(m => m.Status).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebInfoLink>().Property(m => m.AddTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoLink>().Property(m => m.AddIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.LastTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoLink>().Property(m => m.LastIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // Each link must belong to a site; deleting the site cascades to its links.
            builder.Entity<WebInfoLink>()
            .HasRequired(x => x.WebInfo) // 必填
            .WithMany()// 一对多（必须有WithMany，否则插入数据会重复）
            .HasForeignKey(f => f.WebInfoId)
            .WillCascadeOnDelete(true);

            // The config entity is mapped here because WebInfoLinkConfigServices.ModelCreating is
            // empty. Moving this mapping must keep exactly one configuration.
            builder.Entity<WebInfoLinkConfig>().ToTable(LinkChannelTypeManager.GetTable(typeof(WebInfoLinkConfig).Name));
            builder.Entity<WebInfoLinkConfig>().HasKey(m => m.ID);
            builder.Entity<WebInfoLinkConfig>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            builder.Entity<WebInfoLinkConfig>().Property(m => m.LinkChannelId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebInfoLinkConfig>().Property(m => m.Pid).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
          
        }


        //获取表结构
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Lists the property names with true marking the key. Url is not included in this
            // list.
            return new Dictionary<string, bool>()
            {  //字段名,true为主ID/false
                {"ID",true},{"WebInfoId",false},{"LinkChannelId",false},{ "Title",false},{"Img",false},
                {"Image",false},{"Comment",false},{"SortTime",false},{"Text1",false},{"Text2",false},{"Text3",false},{"Text4",false},
                {"Text5",false},{"Status",false},{"AddTime",false},{"AddIp",false},{"LastTime",false},{"LastIp",false}
            };
        }

        /// <summary>
        /// //插入数据
        /// </summary>
        public static long Insert(WebInfoLink model)
        {
            // Returns the database-assigned ID, or -1 if the insert failed.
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
        public static bool InsertList(IList<WebInfoLink> list)
        {
            // Used by the site copy to write all translated links in one call.
            return WriteContext.InsertListEntity(list);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(WebInfoLink model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(IList<WebInfoLink> list)
        {
            return WriteContext.UpdateListEntity(list);
        }

        /// <summary>
        /// 根据ID删除记录
        /// </summary>
        /// <param name="id">唯一标识</param>
        public static bool DeletebyId(long id)
        {
            return WriteContext.DeleteEntity<WebInfoLink>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // An empty id list deletes nothing.
            return WriteContext.DeleteEntity<WebInfoLink>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 根据ID获取记录
        /// </summary>
        /// <param name="Id">唯一标识</param>
        public static WebInfoLink GetModelbyId(Int64 Id)
        {
            // Returns the single match or null.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

    

     
    }
}
