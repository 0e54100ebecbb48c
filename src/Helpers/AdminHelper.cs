/*
 * Checks whether an admin's menu list contains a given menu and reports the answer as a
 * ResultModel.
 */
using Lanravia.Models;

namespace Lanravia
{
    public static class AdminHelper
    {
        /// <summary>
        /// 管理员是否拥有菜单权限 menu
        /// </summary>
        public static ResultModel CheckMenus(PermissionsAdmin admin, string menu)
        {
            var result = new ResultModel("CheckMenus");
            // A null admin or a null Menus fails with code 1.
            if (admin != null && admin.Menus != null && admin.Menus.Contains(menu))
            {
                result.Set(true, 0, "");
            }
            else
            {
                result.Set(false, 1, "没有权限！");
            }
            return result;
        }
    }
}
