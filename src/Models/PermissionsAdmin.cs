/*
 * Holds the signed-in administrator's identity and the menu permission names granted to them. The
 * strings and the list start out empty rather than null.
 */
using System.Collections.Generic;

namespace Lanravia.Models
{
    /// <summary>
    /// 登录的管理员
    /// </summary>
    public class PermissionsAdmin
    {
        public long ID { get; set; }

        public string UserName { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 管理员拥有的菜单权限名称，如 LinkEdit
        /// </summary>
        public List<string> Menus { get; set; } = new List<string>();
    }
}
