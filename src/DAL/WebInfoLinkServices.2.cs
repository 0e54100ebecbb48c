/*
 * Sets up how WebInfoLink rows are stored by Entity Framework: the table, key, column rules, a
 * composite index and two required parent relationships. It also lists the entity's columns in a
 * dictionary and passes batch updates on to the shared write context. ModelCreating only changes
 * the DbModelBuilder it receives, so its settings apply only while the model is being built,
 * before the context first runs queries. The other two methods are static and do not depend on
 * that builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;

using Lanravia.Models;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    public partial class WebInfoLinkServices: MySystemDataServiceBase<WebInfoLink>
    {
        /// <summary>
        /// Every column is marked required and given a fallback through HasDefaultValue. Title, Img
        /// and Image are capped at 200 characters, Url at 500, and AddIp and LastIp at 50. Comment
        /// and Text1 to Text5 get no length cap, so they take the long-text default instead. A new
        /// string column added to the entity needs a matching line here, or it keeps Entity
        /// Framework's conventions.
        /// </summary>
        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<WebInfoLink>().ToTable(TableName());
            builder.Entity<WebInfoLink>().HasKey(m => m.ID);
            builder.Entity<WebInfoLink>().Property(m => m.ID).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired();
            builder.Entity<WebInfoLink>().Property(m => m.WebInfoId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebInfoLink>().Property(m => m.LinkChannelId).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(0);
            builder.Entity<WebInfoLink>().Property(m => m.Title).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Img).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Image).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(200).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Comment).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoLink>().Property(m => m.Text1).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoLink>().Property(m => m.Text2).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoLink>().Property(m => m.Text3).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoLink>().Property(m => m.Text4).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoLink>().Property(m => m.Text5).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_LongText);
            builder.Entity<WebInfoLink>().Property(m => m.SortTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoLink>().Property(m => m.Url).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(500).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.Status).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(false);
            builder.Entity<WebInfoLink>().Property(m => m.AddTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoLink>().Property(m => m.AddIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            builder.Entity<WebInfoLink>().Property(m => m.LastTime).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasDefaultValue(ColumnType_DateTime);
            builder.Entity<WebInfoLink>().Property(m => m.LastIp).IsUnicode(MyDataHelperAbstract.IsUnicode).IsRequired().HasMaxLength(50).HasDefaultValue(ColumnType_LimitText);
            // The index covers WebInfoId first and LinkChannelId second. Lookups that filter by
            // WebInfoId alone, or by both columns, can use it. Lookups that filter by
            // LinkChannelId alone cannot use its leading column.
            builder.Entity<WebInfoLink>().HasIndex(m => new { m.WebInfoId, m.LinkChannelId });

            // WithMany() with no argument leaves LinkChannel without a collection of its links.
            // The key is the existing LinkChannelId column. Cascade delete means removing a
            // channel also deletes every link row that points at it.
            builder.Entity<WebInfoLink>().HasRequired(x => x.LinkChannel)
                 .WithMany()
                 .HasForeignKey(f => f.LinkChannelId)
                 .WillCascadeOnDelete(true);

            // This follows the same pattern as the channel relationship, keyed by WebInfoId.
            // Deleting a WebInfo row cascades to its link rows.
            builder.Entity<WebInfoLink>().HasRequired(x => x.WebInfo)
                .WithMany()
                .HasForeignKey(f => f.WebInfoId)
                .WillCascadeOnDelete(true);
        }
        /// <summary>
        /// A new dictionary is built on every call, so a caller can change the result without
        /// affecting later calls. ID is the only entry added with an explicit true. All other
        /// properties rely on AddProperty's default flag.
        /// </summary>
        public static Dictionary<string, bool> GetDataColumn()
        {
            return new Dictionary<string, bool>().AddProperty<WebInfoLink>(m => m.ID, true)
                    .AddProperty<WebInfoLink>(m => m.WebInfoId)
                    .AddProperty<WebInfoLink>(m => m.LinkChannelId)
                    .AddProperty<WebInfoLink>(m => m.Title)
                    .AddProperty<WebInfoLink>(m => m.Img)
                    .AddProperty<WebInfoLink>(m => m.Image)
                    .AddProperty<WebInfoLink>(m => m.Url)
                    .AddProperty<WebInfoLink>(m => m.Comment)
                    .AddProperty<WebInfoLink>(m => m.Text1)
                    .AddProperty<WebInfoLink>(m => m.Text2)
                    .AddProperty<WebInfoLink>(m => m.Text3)
                    .AddProperty<WebInfoLink>(m => m.Text4)
                    .AddProperty<WebInfoLink>(m => m.Text5)
                    .AddProperty<WebInfoLink>(m => m.SortTime)
                    .AddProperty<WebInfoLink>(m => m.Status)
                    .AddProperty<WebInfoLink>(m => m.AddTime)
                    .AddProperty<WebInfoLink>(m => m.AddIp)
                    .AddProperty<WebInfoLink>(m => m.LastTime)
                    .AddProperty<WebInfoLink>(m => m.LastIp)
                    ;
        }

        /// <summary>
        /// The list goes straight to UpdateListEntity, and its boolean result is returned
        /// unchanged. Nothing here checks the list, so how null or empty lists are handled is up to
        /// that method.
        /// </summary>
        public static bool UpdateList(IList<WebInfoLink> list)
        {
            return WriteContext.UpdateListEntity<WebInfoLink>(list);
        }

    }
}
