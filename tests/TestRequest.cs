using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Lanravia.Models;

namespace Lanravia.Tests
{
    /// <summary>
    /// An in-process request: HttpContext.Current over a SimpleWorkerRequest carrying a posted form,
    /// signed in as an admin holding the given menu rights.
    /// </summary>
    public class TestRequest : SimpleWorkerRequest
    {
        public static readonly string[] AllMenus = new[] { "Link", "LinkChannel", "WebInfoLink", "WebInfoLinkChannel", "WebInfoLinkConfig" }
            .SelectMany(m => new[] { m + "List", m + "Add", m + "Edit", m + "Delete" }).ToArray();

        // Mono's HttpRuntime swaps in the web configuration system, which cannot map paths outside a hosted
        // application; the tests keep reading the test's own settings (TestDatabase).
        private static readonly System.Reflection.FieldInfo ConfigSystem = typeof(System.Configuration.ConfigurationManager)
            .GetField("configSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        private static readonly object OwnConfig = ConfigSystem.GetValue(null);

        private readonly byte[] body;

        private TestRequest(string path, string query, string form)
            : base("/", Path.GetTempPath(), path.TrimStart('/'), query, new StringWriter())
        {
            body = Encoding.UTF8.GetBytes(form ?? "");
        }

        /// <summary>
        /// Starts a request to path (e.g. "/api/1/Link_ApiManager/LinkAdd") with a query string and a posted form.
        /// </summary>
        public static HttpContext Start(string path, string query = "", string form = "", params string[] menus)
        {
            var context = new HttpContext(new TestRequest(path, query, form));
            ConfigSystem.SetValue(null, OwnConfig);
            // the site id of the route (Manager/{webId}/... or api/{webId}/...)
            context.Request.RequestContext.RouteData.Values["webId"] = path.Split('/')[2];
            if (menus != null && menus.Length > 0)
            {
                var admin = new PermissionsAdmin { ID = 7, UserName = "tester", Name = "测试", Menus = menus.ToList() };
                context.User = new GenericPrincipal(new AuthorizeIdentity<PermissionsAdmin>(admin, admin.UserName), new string[0]);
            }
            HttpContext.Current = context;
            return context;
        }

        public override string GetHttpVerbName() { return body.Length > 0 ? "POST" : "GET"; }
        public override string GetRemoteAddress() { return "127.0.0.9"; }
        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override string GetKnownRequestHeader(int index)
        {
            if (index == HeaderContentType && body.Length > 0) return "application/x-www-form-urlencoded; charset=utf-8";
            if (index == HeaderContentLength) return body.Length.ToString();
            return base.GetKnownRequestHeader(index);
        }
    }
}
