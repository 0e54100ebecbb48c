/*
 * Builds one PermissionsLog from the caller's values, stamps it with the current time and IP, and
 * saves it through PermissionsLogServices.
 */
using Lanravia.DAL;
using Lanravia.Models;

namespace Lanravia
{
    /// <summary>
    /// 操作日志
    /// </summary>
    public class PermissionsLogManager
    {
        /// <summary>
        /// 写一条操作日志：类别、管理员、信息、数据（JSON）、时间和 IP；成功返回 true
        /// </summary>
        public static bool Insert(System.Enum type, long adminId, string userName, string name, string message, object data = null)
        {
            // Type stores the enum member's name, so a LinkList member is stored as "LinkList".
            // Null strings become empty, and null data becomes an empty string instead of JSON.
            var model = new PermissionsLog()
            {
                Type = type?.ToString() ?? string.Empty,
                AdminId = adminId,
                UserName = userName ?? string.Empty,
                Name = name ?? string.Empty,
                Message = message ?? string.Empty,
                Data = data == null ? string.Empty : JsonHelper.ToJsonString(data),
                AddTime = TimeHelper.Now,
                AddIp = IPUrlHelper.GetIP()
            };
            // Success means the service's Insert returned a value above zero.
            return PermissionsLogServices.Insert(model) > 0;
        }
    }
}
