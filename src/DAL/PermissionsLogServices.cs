/*
 * Maps the operation-log entity to its table and inserts log rows through the shared write
 * context.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System.Data.Entity;

namespace Lanravia.DAL
{
    /// <summary>
    /// 操作日志服务类
    /// </summary>
    public class PermissionsLogServices : MySystemDataServiceBase<PermissionsLog>
    {
        public static string TableName()
        {
            // The table name comes from LinkChannelTypeManager.GetTable keyed by the entity's type
            // name, and ModelCreating maps the entity to this same name.
            return LinkChannelTypeManager.GetTable(typeof(PermissionsLog).Name);
        }

        public override void ModelCreating(DbModelBuilder builder)
        {
            builder.Entity<PermissionsLog>().ToTable(TableName());
            builder.Entity<PermissionsLog>().HasKey(m => m.ID);
            // Type, UserName and Name are required and capped at 100 characters, and AddIp at 50;
            // Message and Data are required with no length limit set here.
            builder.Entity<PermissionsLog>().Property(m => m.Type).IsRequired().HasMaxLength(100);
            builder.Entity<PermissionsLog>().Property(m => m.UserName).IsRequired().HasMaxLength(100);
            builder.Entity<PermissionsLog>().Property(m => m.Name).IsRequired().HasMaxLength(100);
            builder.Entity<PermissionsLog>().Property(m => m.Message).IsRequired();
            builder.Entity<PermissionsLog>().Property(m => m.Data).IsRequired();
            builder.Entity<PermissionsLog>().Property(m => m.AddIp).IsRequired().HasMaxLength(50);
        }

        public static long Insert(PermissionsLog model)
        {
            // Returns the generated ID on success and -1 when InsertEntity reports failure.
            return WriteContext.InsertEntity(model) ? model.ID : -1;
        }
    }
}
