/*
 * Maps the site entity to its table, inserts sites and reads one site by ID through the shared
 * service base.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System.Collections.Generic;
using System.Data.Entity;

namespace Lanravia.DAL
{
    /// <summary>
    /// 站点服务类
    /// </summary>
    public class WebInfoServices : MySystemDataServiceBase<WebInfo>
    {
        public static string TableName()
        {
            return LinkChannelTypeManager.GetTable(typeof(WebInfo).Name);
        }

        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<WebInfo>().ToTable(TableName());
            builder.Entity<WebInfo>().HasKey(m => m.ID);
            // Name is required and capped at 200 characters, Language at 50, and CopyWebType is
            // stored through HasEnumColumnType.
            builder.Entity<WebInfo>().Property(m => m.Name).IsRequired().HasMaxLength(200);
            builder.Entity<WebInfo>().Property(m => m.Language).IsRequired().HasMaxLength(50);
            builder.Entity<WebInfo>().Property(m => m.CopyWebType).HasEnumColumnType();
        }

        public static long Insert(WebInfo model)
        {
            return WriteContext.InsertEntity(model) ? model.ID : -1;
        }

        public static WebInfo GetModelbyId(long Id)
        {
            // Passes 1 with the ID filter and ID ordering, then returns the first row, or null
            // when the list is null or empty.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID);
            return list != null && list.Count > 0 ? list[0] : null;
        }
    }
}
