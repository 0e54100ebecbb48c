/*
 * Record of one administrator action: its category name, who acted, a message, the related data as
 * JSON, and the time and IP address it came from.
 */
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// 操作日志
    /// </summary>
    public class PermissionsLog : IModels
    {
        public long ID { get; set; }

        /// <summary>
        /// 日志类别：日志类型枚举的名称（IPermissionsLogType.RegistTo 的键），如 LinkList
        /// </summary>
        public string Type { get; set; } = string.Empty;

        public long AdminId { get; set; }

        public string UserName { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// 操作的数据（JSON）
        /// </summary>
        public string Data { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to the local time when the object is constructed. PermissionsLogManager.Insert
        /// also sets it explicitly.
        /// </summary>
        public DateTime AddTime { get; set; } = TimeHelper.Now;

        public string AddIp { get; set; } = string.Empty;
    }
}
