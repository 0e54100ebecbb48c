// Stand-in for the host system's sign-in (not part of the module, and not available here): the signed-in
// admin (id, user name, name and the menu rights it holds) comes from the SignIn.* appSettings in Web.config
// and is set as the request's user at the start of each request (Global.asax.cs). Without SignIn.AdminId
// nobody is signed in. Everything after this point is real: the principal, AdminHelper.CheckMenus, the page
// and API permission filters and the operation log.
using Lanravia.Models;
using System;
using System.Configuration;
using System.Linq;
using System.Security.Principal;
using System.Web;

namespace Lanravia
{
    public static class SignInStandIn
    {
        public static void SignIn(HttpContext context)
        {
            var settings = ConfigurationManager.AppSettings;
            if (context == null || !long.TryParse(settings["SignIn.AdminId"], out var id) || id <= 0) return;
            var admin = new PermissionsAdmin()
            {
                ID = id,
                UserName = settings["SignIn.UserName"] ?? string.Empty,
                Name = settings["SignIn.Name"] ?? string.Empty,
                Menus = (settings["SignIn.Menus"] ?? string.Empty).Split(new[] { ',', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries).ToList()
            };
            context.User = new GenericPrincipal(new AuthorizeIdentity<PermissionsAdmin>(admin, admin.UserName), new string[0]);
        }
    }
}
