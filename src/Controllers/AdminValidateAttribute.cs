/*
 * Two action filters, one for MVC pages and one for Web API actions, both call AdminValidate.Check
 * before the action runs and replace the response with HTTP 403 on failure. The page filter sends
 * a bare status, while the API filter sends the failed ResultModel as JSON so the caller can read
 * its code and message. Check depends on the request identity, which Global.asax sets after
 * authentication.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;

namespace Lanravia.Models
{
    /// <summary>
    /// 后台页面的权限：没有登录的管理员或管理员没有菜单权限 menu 时返回 403
    /// </summary>
    public class PageAdminValidateAttribute : System.Web.Mvc.ActionFilterAttribute
    {
        public PageAdminValidateAttribute(string menu)
        {
            Menu = menu;
        }

        public string Menu { get; }

        public override void OnActionExecuting(System.Web.Mvc.ActionExecutingContext filterContext)
        {
            var result = AdminValidate.Check(Menu);
            if (!result.success) filterContext.Result = new System.Web.Mvc.HttpStatusCodeResult(HttpStatusCode.Forbidden, "Forbidden");
        }
    }

    /// <summary>
    /// 后台接口的权限：没有登录的管理员或管理员没有菜单权限 menu 时返回 403 和 success 为 false 的 ResultModel（JSON）；
    /// 不给 menu 时只要求管理员登录
    /// </summary>
    public class ApiAdminValidateAttribute : System.Web.Http.Filters.ActionFilterAttribute
    {
        public ApiAdminValidateAttribute()
        {
        }

        public ApiAdminValidateAttribute(string menu)
        {
            Menu = menu;
        }

        public string Menu { get; }

        public override void OnActionExecuting(System.Web.Http.Controllers.HttpActionContext actionContext)
        {
            var result = AdminValidate.Check(Menu);
            if (!result.success)
            {
                // Setting Response stops the action from running; the body keeps Check's code, 401
                // for no login and 403 for a missing menu, while the HTTP status is 403 either
                // way.
                actionContext.Response = new HttpResponseMessage(HttpStatusCode.Forbidden)
                {
                    Content = new ObjectContent<ResultModel>(result.SetCurrentPostLang(), new JsonMediaTypeFormatter())
                };
            }
        }
    }

    internal static class AdminValidate
    {
        public static ResultModel Check(string menu)
        {
            var admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (admin == null || admin.UserModel == null)
                return new ResultModel("AdminValidate").Set(false, 401, "请先登录！");
            // With a null menu any logged-in admin passes; otherwise CheckMenus decides, and its
            // failure code 1 is replaced by 403 on the next line.
            var result = menu == null ? new ResultModel("AdminValidate").Set(true, 0, "") : AdminHelper.CheckMenus(admin.UserModel, menu);
            if (!result.success) result.Set(false, 403, "没有权限！");
            return result;
        }
    }
}
