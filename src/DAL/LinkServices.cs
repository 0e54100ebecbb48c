/*
 * Maps the Link entity onto its table with Entity Framework's DbModelBuilder and offers static
 * insert, update, delete and by-ID lookup calls over it. TableName feeds ModelCreating, which also
 * ties each Link to a required LinkChannel. Writes go through WriteContext and reads through
 * GetAllList, both inherited from MySystemDataServiceBase. GetDataColumn lists the same columns
 * that ModelCreating maps.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Lanravia.DAL
{
    public class LinkServices : MySystemDataServiceBase<Link>
    {

        //获取实体类对应的表名
        public static string TableName()
        {
            // The type name "Link" passes through GetTable, which appends an empty prefix and
            // lowercases it, giving the table name "link".
            return LinkChannelTypeManager.GetTable(typeof(Link).Name);
        }


        //Fluent API方式配置数据库模型结构
        public override void ModelCreating(DbModelBuilder builder)
        {
            // The table name comes from TableName so that the mapping and any other caller of
            // TableName agree.
            builder.Entity<Link>().ToTable(TableName());
            builder.Entity<Link>().HasKey(m => m.ID);
            builder.Entity<Link>().Property(m => m.ID).IsUnicode(IsUnicode).IsRequired();
            builder.Entity<Link>().Property(m => m.LinkChannelId).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<Link>().Property(m => m.title).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Link>().Property(m => m.img).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Link>().Property(m => m.image).IsUnicode(IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Link>().Property(m => m.comment).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<Link>().Property(m => m.pid).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<Link>().Property(m => m.url).IsUnicode(IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Link>().Property(m => m.Status).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<Link>().Property(m => m.addTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Link>().Property(m => m.addIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<Link>().Property(m => m.lastTime).IsUnicode(IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<Link>().Property(m => m.lastIp).IsUnicode(IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);

            // Each Link must reference an existing LinkChannel through LinkChannelId. Because
            // cascade delete is on, removing a channel also removes its links.
            builder.Entity<Link>()
             .HasRequired(x => x.LinkChannel) // 必填
             .WithMany()// 一对多（必须有WithMany，否则插入数据会重复）
             .HasForeignKey(f => f.LinkChannelId)
             .WillCascadeOnDelete(true);

        }


        //获取表结构
        public static Dictionary<string, bool> GetDataColumn()
        {
            // Keys must match the property names mapped above. "ID" is the only entry flagged
            // true, marking it as the primary key.
            return new Dictionary<string, bool>()
            {  //字段名,true为主ID/false
                {"ID",true},{"LinkChannelId",false},{"title",false},{"img",false},{"image",false},{"comment",false},{"pid",false},{"url",false},{"Status",false},{"addTime",false},{"addIp",false},{"lastTime",false},{"lastIp",false}
            };
        }

        /// <summary>
        /// //插入数据
        /// </summary>
        public static long Insert(Link model)
        {
            // Returns the model's ID as it stands once InsertEntity reports success, or -1 when it
            // reports failure. Callers must therefore test for -1 rather than for zero.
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
        public static bool InsertList(IList<Link> list)
        {
            return WriteContext.InsertListEntity(list);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(Link model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(IList<Link> list)
        {
            return WriteContext.UpdateListEntity(list);
        }

        /// <summary>
        /// 根据ID删除记录
        /// </summary>
        /// <param name="id">唯一标识</param>
        public static bool DeletebyId(long id)
        {
            return WriteContext.DeleteEntity<Link>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // The list is captured into the predicate, and an empty list matches no rows.
            return WriteContext.DeleteEntity<Link>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 根据ID获取记录
        /// </summary>
        /// <param name="Id">唯一标识</param>
        public static Link GetModelbyId(Int64 Id)
        {
            // Filters on the key and orders by it. Returns the first element, or null when the
            // list is null or holds no match.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }


    }
}
