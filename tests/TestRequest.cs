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
        private readonly string contentType;

        private TestRequest(string path, string query, byte[] body, string contentType)
            : base("/", Path.GetTempPath(), path.TrimStart('/'), query, new StringWriter())
        {
            this.body = body;
            this.contentType = contentType;
        }

        /// <summary>
        /// Starts a request to path (e.g. "/api/1/Link_ApiManager/LinkAdd") with a query string and a posted form.
        /// </summary>
        public static HttpContext Start(string path, string query = "", string form = "", params string[] menus)
        {
            return Start(new TestRequest(path, query, Encoding.UTF8.GetBytes(form ?? ""), "application/x-www-form-urlencoded; charset=utf-8"), path, menus);
        }

        /// <summary>
        /// Starts a request posting a body of the given content type (e.g. multipart/form-data).
        /// </summary>
        public static HttpContext Start(string path, byte[] body, string contentType, params string[] menus)
        {
            return Start(new TestRequest(path, "", body, contentType), path, menus);
        }

        private static HttpContext Start(TestRequest request, string path, string[] menus)
        {
            var context = new HttpContext(request);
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
            if (index == HeaderContentType && body.Length > 0) return contentType;
            if (index == HeaderContentLength) return body.Length.ToString();
            return base.GetKnownRequestHeader(index);
        }
    }
}
