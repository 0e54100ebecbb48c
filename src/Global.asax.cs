/*
 * Registers the API and admin-page routes at startup and sets the signed-in admin on each request
 * after authentication.
 */
using System;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace Lanravia
{
    /// <summary>
    /// 程序启动：注册路由，建库并确保默认站点
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(config =>
            {
                // Both routes carry webId as their first segment, which
                // SystemUIHelper.CurrentWebId reads back to build links for the same site.
                config.Routes.MapHttpRoute("DefaultApi", "api/{webId}/{controller}/{action}");
            });
            RouteTable.Routes.MapRoute("Manager", "Manager/{webId}/{controller}/{action}");
            WebInfoManager.GetWebInfoList();
        }

        protected void Application_PostAuthenticateRequest()
        {
            // 登录的管理员（stubs/SignInStandIn.cs 代替系统的登录）
            SignInStandIn.SignIn(Context);
        }
    }
}
