/*
 * Maps the WebInfoLinkConfig entity to its database table and keeps a matching column list for it.
 * ModelCreating names the table through TableName, makes ID the key, gives the properties required
 * flags, length caps and defaults, and ties each row to its LinkChannel. GetDataColumn lists the
 * same properties in the same order. UpdateList writes a batch of edited rows through the shared
 * WriteContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.Models;
using Lanravia.MySystemData;
using Lanravia;

namespace Lanravia.DAL
{
	public partial class WebInfoLinkConfigServices : MySystemDataServiceBase<WebInfoLinkConfig>
	{
		/// <summary>
		/// 获取数据表名
		/// </summary>
		public static string TableName()
		{
			// The table name is the entity type's name in lower case, so WebInfoLinkConfig maps to
			// webinfolinkconfig, and renaming the class renames the table.
			return typeof(WebInfoLinkConfig).Name.ToLower();
		}

		/// <summary>
		/// 初始化
		/// </summary>
		public override void ModelCreating(System.Data.Entity.DbModelBuilder builder)
		{
			// The name comes from TableName, so this mapping and every other caller of TableName
			// agree on it.
			builder.Entity<WebInfoLinkConfig>().ToTable(WebInfoLinkConfigServices.TableName());
			// The primary key is the ID column alone.
			builder.Entity<WebInfoLinkConfig>().HasKey(m => new { m.ID });
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.ID)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired();
			// LinkChannelId defaults to 0 and is also the foreign key set up at the end of this
			// method.
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.LinkChannelId)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasDefaultValue(0);
			// Text columns such as Name, Title, Param and OnShow get explicit length caps (100
			// here). They default to the class's ColumnType_LimitText value.
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.Name)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasMaxLength(100)
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LimitText);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.Title)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasMaxLength(100)
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LimitText);
			// DoNetControl is stored through HasEnumColumnType, as are FormValidType and ValidList
			// further down, and it defaults to 0.
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.DoNetControl)
				.HasEnumColumnType()
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasDefaultValue(0);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.Pid)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasDefaultValue(0);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.Param)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasMaxLength(200)
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LimitText);
			// DefaultValue has no length cap and defaults to ColumnType_LongText instead of the
			// limited-text value used by the capped columns.
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.DefaultValue)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LongText);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.OnShow)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasMaxLength(500)
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LimitText);
			// IsDisplay defaults to true, while IsDisabled and IsRequired below default to false.
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.IsDisplay)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasDefaultValue(true);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.IsDisabled)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasDefaultValue(false);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.IsRequired)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasDefaultValue(false);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.FormValidType)
				.HasEnumColumnType()
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasDefaultValue(0);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.MinLength)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasMaxLength(100)
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LimitText);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.MaxLength)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasMaxLength(100)
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LimitText);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.LengthError)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasMaxLength(500)
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LimitText);
			// ValidList is the one property in this mapping without IsRequired.
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.ValidList)
				.HasEnumColumnType()
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.HasDefaultValue(0);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.ValidError)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasMaxLength(500)
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LimitText);
			// AddTime has no length cap and defaults to the class's ColumnType_DateTime value.
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.AddTime)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_DateTime);
			builder.Entity<WebInfoLinkConfig>()
				.Property(m => m.AddIp)
				.IsUnicode(MyDataHelperAbstract.IsUnicode)
				.IsRequired()
				.HasMaxLength(50)
				.HasDefaultValue(WebInfoLinkConfigServices.ColumnType_LimitText);
			// Each config row must point to a LinkChannel through LinkChannelId. WithMany() gives
			// the channel no collection back to its configs. Cascade delete removes a channel's
			// configs when the channel is deleted.
			builder.Entity<WebInfoLinkConfig>().HasRequired(x => x.LinkChannel).WithMany().HasForeignKey(f => f.LinkChannelId).WillCascadeOnDelete(true);
		}

		/// <summary>
		/// 获取字段(列)
		/// </summary>
		public static Dictionary<string, bool> GetDataColumn()
		{
			// Columns are added in the same order as the mapping above. Only ID passes true; the
			// rest take AddProperty's default for that flag.
			Dictionary<string, bool> dic = new Dictionary<string, bool>();
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.ID, true);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.LinkChannelId);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.Name);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.Title);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.DoNetControl);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.Pid);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.Param);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.DefaultValue);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.OnShow);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.IsDisplay);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.IsDisabled);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.IsRequired);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.FormValidType);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.MinLength);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.MaxLength);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.LengthError);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.ValidList);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.ValidError);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.AddTime);
			PropertyHelper.AddProperty<WebInfoLinkConfig>(dic, m => m.AddIp);
			return dic;
		}

		/// <summary>
		/// 修改
		/// </summary>
		public static bool UpdateList(IList<WebInfoLinkConfig> model)
		{
			// The whole list goes to WriteContext.UpdateListEntity in one call, and that call's
			// result is returned unchanged.
			return WriteContext.UpdateListEntity<WebInfoLinkConfig>(model);
		}

	}
}
