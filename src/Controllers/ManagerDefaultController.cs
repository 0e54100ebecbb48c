/*
 * Base class for admin page controllers, holding the models the shared list and add views render.
 * Each model carries the site, the title and the page script as already-encoded HTML. A list page
 * adds the grid HTML and an add page adds the form HTML.
 */
using System.Web;
using System.Web.Mvc;

namespace Lanravia.Models
{
    /// <summary>
    /// 后台页面控制器的基类。ListModel、AddModel 是共用视图 ~/Views/Manager/List.cshtml、Add.cshtml 的模型
    /// </summary>
    public abstract class ManagerDefaultController : Controller
    {
        /// <summary>
        /// 后台页面：站点、标题和页面脚本
        /// </summary>
        public abstract class PageModel
        {
            protected PageModel(WebInfo webInfo, string title)
            {
                WebInfo = webInfo;
                Title = title;
            }

            public WebInfo WebInfo { get; }

            public string Title { get; }

            /// <summary>
            /// 页面末尾的脚本（已编码的 HTML）
            /// </summary>
            public IHtmlString ScriptCss { get; set; }

            /// <summary>
            /// 系统页面的地址："main" 为后台首页，这里即本站点的链接管理列表（没有另外的后台框架页）
            /// </summary>
            public string GetSysUrl(string name)
            {
                // With site ID 3 and the application at the root, "main" gives
                // /Manager/3/Link_Manager/LinkList, which the Manager route maps to the LinkList
                // action; a null WebInfo leaves the site segment empty, and any other name yields
                // an empty string.
                if (name == "main") return ScriptHelper.ToAbsolute("~/Manager/" + WebInfo?.ID + "/Link_Manager/LinkList");
                return string.Empty;
            }
        }

        /// <summary>
        /// 列表页
        /// </summary>
        public class ListModel : PageModel
        {
            public ListModel(WebInfo webInfo, string title) : base(webInfo, title)
            {
            }

            /// <summary>
            /// 列表的 HTML
            /// </summary>
            public IHtmlString Content { get; set; }
        }

        /// <summary>
        /// 添加、编辑页
        /// </summary>
        public class AddModel : PageModel
        {
            public AddModel(WebInfo webInfo, string title) : base(webInfo, title)
            {
            }

            /// <summary>
            /// 表单的 HTML
            /// </summary>
            public IHtmlString FormItemList { get; set; }
        }
    }
}
