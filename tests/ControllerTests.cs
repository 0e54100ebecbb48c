/*
 * Drives the link module's admin pages (Link_ManagerController) and API actions
 * (Link_ApiManagerController) in-process. Each helper starts a request with TestRequest, passing a
 * URL that carries the site id, a query or form body and the menu rights, then calls one action on
 * a new controller and unpacks the returned ResultModel or view model. Each test creates its
 * records under a random tag and then checks listing, paging, search, editing, copying, moving,
 * deleting, form markup, uploads, permission refusals and the operation log. State passes between
 * steps only through the database: ids are read back through the managers after each insert.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using Lanravia.BLL;
using Lanravia.Controllers;
using Lanravia.DAL;
using Lanravia.Models;
using Xunit;
using static Lanravia.Controllers.Link_ApiManagerController;

namespace Lanravia.Tests
{
    /// <summary>
    /// The admin pages and API actions, called in-process over posted forms.
    /// </summary>
    public class ControllerTests
    {
        /// <summary>
        /// Id of the first site that WebInfoManager lists. Every request URL and action call
        /// targets this site, and First throws if the database holds no site.
        /// </summary>
        private readonly long site;
        /// <summary>
        /// Eight hex characters from a new GUID, added to titles and comments, for example 甲 plus
        /// the tag. Searching for the tag then finds only the rows this test made, and they don't
        /// clash with other rows in the shared database.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public ControllerTests()
        {
            // Has to run before the site lookup below, which reads through WebInfoManager.
            TestDatabase.Use();
            site = long.Parse(WebInfoManager.GetWebInfoList().Keys.First());
        }

        /// <summary>
        /// Starts a POST-style request on this site's API route with the form body. It grants every
        /// menu right unless specific ones are passed, then runs the call on a fresh controller.
        /// The URL's action name and the method called are both given by the caller, so they must
        /// be kept in step.
        /// </summary>
        private ResultModel Api(string action, string form, Func<Link_ApiManagerController, ResultModel> call, params string[] menus)
        {
            TestRequest.Start("/api/" + site + "/Link_ApiManager/" + action, "", form, menus.Length > 0 ? menus : TestRequest.AllMenus);
            return call(new Link_ApiManagerController());
        }

        /// <summary>
        /// Fails the test with the action's own message when it did not succeed. Otherwise it casts
        /// the content to the grid payload, which throws if the action answered with something
        /// else.
        /// </summary>
        private static UIContextBase.GridResultJson Grid(ResultModel result)
        {
            Assert.True(result.success, result.showMessage);
            return (UIContextBase.GridResultJson)result.content;
        }

        /// <summary>
        /// Renders an admin page with an empty form and all menu rights, then returns its view
        /// model. It throws if the action does not return a ViewResult or if the model is not of
        /// type T.
        /// </summary>
        private T Page<T>(string action, string query, Func<Link_ManagerController, ActionResult> call)
        {
            TestRequest.Start("/Manager/" + site + "/Link_Manager/" + action, query, "", TestRequest.AllMenus);
            return (T)((ViewResult)call(new Link_ManagerController())).Model;
        }

        /// <summary>
        /// Joins the form's item markup with its script and CSS block, so one string can be
        /// searched both for input values and for script handlers.
        /// </summary>
        private string Form(string action, string query, Func<Link_ManagerController, ActionResult> call)
        {
            var page = Page<ManagerDefaultController.AddModel>(action, query, call);
            return page.FormItemList + page.ScriptCss.ToString();
        }

        [Fact]
        public void PerSiteChannels()
        {
            // The two titles differ only in their first character and both carry the tag, so a
            // Title search for the tag matches exactly these two channels.
            string a = "甲" + tag, b = "乙" + tag;
            // A successful channel add answers with the content string location. The add answers
            // carry no id, so the ids are read back by name within the site.
            Assert.Equal("location", Api("LinkChannelAdd", "Title=" + a + "&LinkChannelDisplay=单图和标题&comment=c", c => c.LinkChannelAdd(site)).content);
            Assert.True(Api("LinkChannelAdd", "Title=" + b + "&LinkChannelDisplay=文字链接", c => c.LinkChannelAdd(site)).success);
            long idA = LinkChannelManager.GetModelbyName(site, a).ID, idB = LinkChannelManager.GetModelbyName(site, b).ID;

            // The tag search with one row per page reports a total of 2. Page 2 holds only channel
            // b, so the list puts b after a.
            var grid = Grid(Api("LinkChannelList", "page=2&rp=1", c => c.LinkChannelList(site, new GetLinkChannelListModel { Title = tag })));
            Assert.Equal(2, grid.total);
            Assert.Equal(idB, grid.rows.Single().id);

            // the duplicate-title check looks in this site
            Assert.Equal("该分类名称已存在！", Api("LinkChannelEdit", "id=" + idB + "&Title=" + a + "&LinkChannelDisplay=文字链接", c => c.LinkChannelEdit(site)).showMessage);
            // Renaming b to b2 while switching its display to 双图 must succeed, and the stored enum
            // is then checked through the manager.
            Assert.True(Api("LinkChannelEdit", "id=" + idB + "&Title=" + b + "2&LinkChannelDisplay=双图", c => c.LinkChannelEdit(site)).success);
            Assert.Equal(Enum.LinkChannelDisplay.双图, LinkChannelManager.GetModelbyId(idB).LinkChannelDisplay);

            // The edit form shows the stored title as the input value. Id 0 gives the not-found
            // text instead of a form, the add form has a Title input, and the list page embeds
            // this site's list API URL.
            Assert.Contains("value=\"" + b + "2\"", Form("LinkChannelEdit", "id=" + idB, c => c.LinkChannelEdit(site)));
            Assert.Contains("未找到该信息", Form("LinkChannelEdit", "id=0", c => c.LinkChannelEdit(site)));
            Assert.Contains("name=\"Title\"", Form("LinkChannelAdd", "", c => c.LinkChannelAdd(site)));
            Assert.Contains("/api/" + site + "/Link_ApiManager/LinkChannelList", Page<ManagerDefaultController.ListModel>("LinkChannelList", "", c => c.LinkChannelList(site)).Content.ToString());

            // Delete takes a comma-separated id list, so both channels go in one call.
            Assert.True(Api("LinkChannelDelete", "id=" + idA + "," + idB, c => c.LinkChannelDelete(site)).success);
            Assert.Null(LinkChannelManager.GetModelbyId(idA));
        }

        [Fact]
        public void PerSiteLinks()
        {
            // A channel with the 单图和标题 display. A link added to it without img is refused with the
            // upload-an-image message.
            Api("LinkChannelAdd", "Title=图" + tag + "&LinkChannelDisplay=单图和标题", c => c.LinkChannelAdd(site));
            var lid = LinkChannelManager.GetModelbyName(site, "图" + tag).ID;
            Assert.Equal("请上传图片", Api("LinkAdd", "LinkChannelId=" + lid + "&title=x&pid=1&Status=True", c => c.LinkAdd(site)).showMessage);
            // Adds three links, a, b and c, all with an image. A successful link add answers with
            // ?lid= followed by the channel id.
            foreach (var t in new[] { "a", "b", "c" })
                Assert.Equal("?lid=" + lid, Api("LinkAdd", "LinkChannelId=" + lid + "&title=" + t + tag + "&pid=1&img=/i.png&url=http://x&Status=True", c => c.LinkAdd(site)).content);

            // With two rows per page, the three links fill page 1, and page 2 holds a single row.
            var grid = Grid(Api("LinkList", "page=2&rp=2", c => c.LinkList(site, new GetLinkListModel { LinkChannelId = lid })));
            Assert.Equal(3, grid.total);
            Assert.Single(grid.rows);
            // A title search for c plus the tag matches one row. Its cells include the channel's
            // title.
            var c1 = Grid(Api("LinkList", "page=1&rp=20", c => c.LinkList(site, new GetLinkListModel { title = "c" + tag }))).rows.Single();
            var id = (long)c1.id;
            Assert.Contains("图" + tag, c1.cell);

            // The edit answers location and stores pid 5, which the next line reads back through
            // the manager.
            Assert.Equal("location", Api("LinkEdit", "id=" + id + "&LinkChannelId=" + lid + "&title=d" + tag + "&pid=5&img=/j.png&Status=False", c => c.LinkEdit(site)).content);
            Assert.Equal(5, LinkManager.GetModelbyId(id).pid);
            // The copy adds a fourth link to the channel: the three added links plus the copy.
            Assert.True(Api("LinkCopy", "id=" + id, c => c.LinkCopy(site)).success);
            Assert.Equal(4, LinkManager.GetCount(m => m.LinkChannelId == lid));
            // Deleting the edited link leaves its id unknown. The not-found form check below
            // relies on this.
            Assert.True(Api("LinkDelete", "id=" + id, c => c.LinkDelete(site)).success);
            Assert.Null(LinkManager.GetModelbyId(id));

            // Link a is untouched, and its edit form shows the img path it was added with.
            Assert.Contains("value=\"/i.png\"", Form("LinkEdit", "id=" + LinkManager.GetAllList(1, m => m.title == "a" + tag)[0].ID, c => c.LinkEdit(site)));
            Assert.Contains("未找到该信息", Form("LinkEdit", "id=" + id, c => c.LinkEdit(site)));
            // An add form opened with lid has the img field and a script that reacts to a change
            // of channel.
            var add = Form("LinkAdd", "lid=" + lid, c => c.LinkAdd(site));
            Assert.Contains("id=\"img\"", add);
            Assert.Contains("$(\"#LinkChannelId\").on(\"change\"", add);
            Assert.Contains("LinkDelete", Page<ManagerDefaultController.ListModel>("LinkList", "", c => c.LinkList(site)).Content.ToString());
        }

        [Fact]
        public void SharedChannelsAndFieldSettings()
        {
            // Shared channels are added through a site's URL, but they are looked up by name
            // alone, with no site argument.
            Assert.True(Api("WebInfoLinkChannelAdd", "Title=共" + tag, c => c.WebInfoLinkChannelAdd(site)).success);
            Assert.True(Api("WebInfoLinkChannelAdd", "Title=享" + tag, c => c.WebInfoLinkChannelAdd(site)).success);
            long c1 = WebInfoLinkChannelManager.GetModelbyName("共" + tag).ID, c2 = WebInfoLinkChannelManager.GetModelbyName("享" + tag).ID;
            Assert.True(Api("WebInfoLinkChannelEdit", "id=" + c2 + "&Title=享2" + tag + "&comment=x", c => c.WebInfoLinkChannelEdit(site)).success);
            // The page holds one row, yet the total counts both tagged channels.
            var channels = Grid(Api("WebInfoLinkChannelList", "page=1&rp=1", c => c.WebInfoLinkChannelList(site, new GetWebInfoLinkChannelListModel { Title = tag })));
            Assert.Equal(2, channels.total);
            Assert.Contains("value=\"享2" + tag + "\"", Form("WebInfoLinkChannelEdit", "id=" + c2, c => c.WebInfoLinkChannelEdit(site)));
            Assert.Contains("name=\"comment\"", Form("WebInfoLinkChannelAdd", "", c => c.WebInfoLinkChannelAdd(site)));

            // Field-setting form values shared by the add and edit calls below. The edit swaps
            // text for textarea, and text appears only in the DoNetControl value.
            var field = "&DoNetControl=text&Pid=1&IsDisplay=True&IsDisabled=False&IsRequired=True&FormValidType=Length&MinLength=1&MaxLength=50&ValidList=无";
            // Adding a Title field to channel c1 answers ?lid= followed by c1. Adding the same
            // Name to the same channel again is refused with the field-exists message.
            Assert.Equal("?lid=" + c1, Api("WebInfoLinkConfigAdd", "LinkChannelId=" + c1 + "&Title=标题&Name=Title" + field, c => c.WebInfoLinkConfigAdd(site)).content);
            Assert.Equal("该栏目已存在该字段信息!", Api("WebInfoLinkConfigAdd", "LinkChannelId=" + c1 + "&Title=标题&Name=Title" + field, c => c.WebInfoLinkConfigAdd(site)).showMessage);
            // The channel's field list now holds exactly that one field.
            var row = Grid(Api("WebInfoLinkConfigList", "page=1&rp=5", c => c.WebInfoLinkConfigList(site, new GetWebInfoLinkConfigModel { LinkChannelId = c1 }))).rows.Single();
            var id = (long)row.id;
            Assert.True(Api("WebInfoLinkConfigEdit", "id=" + id + "&LinkChannelId=" + c1 + "&Title=名称&Name=Title" + field.Replace("text", "textarea"), c => c.WebInfoLinkConfigEdit(site)).success);
            Assert.Equal(Enum.DoNetControl.textarea, WebInfoLinkConfigManager.GetModelbyId(id).DoNetControl);
            // The edit form preselects the stored control type, and an add form opened with lid
            // preselects that channel.
            Assert.Contains("<option value=\"textarea\" selected=\"selected\">", Form("WebInfoLinkConfigEdit", "id=" + id, c => c.WebInfoLinkConfigEdit(site)));
            Assert.Contains("未找到该信息", Form("WebInfoLinkConfigEdit", "id=0", c => c.WebInfoLinkConfigEdit(site)));
            Assert.Contains("<option value=\"" + c1 + "\" selected=\"selected\">", Form("WebInfoLinkConfigAdd", "lid=" + c1, c => c.WebInfoLinkConfigAdd(site)));

            // Copy adds a second field to c1. The copy is found as the only row of c1 whose id is
            // not the original's.
            Assert.True(Api("WebInfoLinkConfigCopy", "id=" + id, c => c.WebInfoLinkConfigCopy(site)).success);
            var copy = WebInfoLinkConfigManager.GetAllList(0, m => m.LinkChannelId == c1 && m.ID != id).Single();
            // Moves the copy to c2. The target channel id comes in a form field named after the
            // list.
            Assert.True(Api("WebInfoLinkConfigChangeChannel", "id=" + copy.ID + "&WebInfoLinkConfigList_channelId=" + c2, c => c.WebInfoLinkConfigChangeChannel(site)).success);
            Assert.Equal(c2, WebInfoLinkConfigManager.GetModelbyId(copy.ID).LinkChannelId);
            Assert.True(Api("WebInfoLinkConfigDelete", "id=" + copy.ID, c => c.WebInfoLinkConfigDelete(site)).success);
            Assert.Null(WebInfoLinkConfigManager.GetModelbyId(copy.ID));
            Assert.Contains("WebInfoLinkConfigChangeChannel", Page<ManagerDefaultController.ListModel>("WebInfoLinkConfigList", "", c => c.WebInfoLinkConfigList(site)).Content.ToString());

            // Deleting both shared channels also removes the original field left in c1, so its
            // count by c1 drops to 0.
            Assert.True(Api("WebInfoLinkChannelDelete", "id=" + c1 + "," + c2, c => c.WebInfoLinkChannelDelete(site)).success);
            Assert.Equal(0, WebInfoLinkConfigManager.GetCount(m => m.LinkChannelId == c1));
            Assert.Contains("WebInfoLinkChannelDelete", Page<ManagerDefaultController.ListModel>("WebInfoLinkChannelList", "", c => c.WebInfoLinkChannelList(site)).Content.ToString());
        }

        [Fact]
        public void SharedLinks()
        {
            Api("WebInfoLinkChannelAdd", "Title=链" + tag, c => c.WebInfoLinkChannelAdd(site));
            var lid = WebInfoLinkChannelManager.GetModelbyName("链" + tag).ID;
            // A Title field is configured first, because the link adds below post only Title.
            Api("WebInfoLinkConfigAdd", "LinkChannelId=" + lid + "&Title=标题&Name=Title&DoNetControl=text&Pid=1&IsDisplay=True&IsRequired=True&FormValidType=Length&MinLength=1&MaxLength=50&ValidList=无", c => c.WebInfoLinkConfigAdd(site));
            foreach (var t in new[] { "a", "b", "c" })
                Assert.Equal("?lid=" + lid, Api("WebInfoLinkAdd", "LinkChannelId=" + lid + "&Title=" + t, c => c.WebInfoLinkAdd(site)).content);
            var filter = new GetWebInfoLinkListModel { LinkChannelId = lid };
            // Joins the third cell of each row in list order, so the order of a, b and c reads as
            // a three-letter string.
            Func<string> order = () => string.Concat(Grid(Api("WebInfoLinkList", "page=1&rp=10", c => c.WebInfoLinkList(site, filter))).rows.Select(r => (string)r.cell[2]));
            // Ids in ascending order: ids[0] is a, ids[1] is b and ids[2] is c.
            var ids = WebInfoLinkManager.GetAllList(0, m => m.LinkChannelId == lid, m => m.ID).Select(m => m.ID).ToList();

            // Resetting the order with a, b, c gives the list order cba.
            Assert.True(Api("WebInfoLinkResetOrder", "id=" + string.Join(",", ids), c => c.WebInfoLinkResetOrder(site)).success);
            Assert.Equal("cba", order());
            // move=true takes a one place toward the front, so cba becomes cab. move=false then
            // takes c one place back, so cab becomes acb.
            Assert.True(Api("WebInfoLinkMove", "id=" + ids[0] + "&move=true", c => c.WebInfoLinkMove(site, filter)).success);
            Assert.Equal("cab", order());
            Assert.True(Api("WebInfoLinkMove", "id=" + ids[2] + "&move=false", c => c.WebInfoLinkMove(site, filter)).success);
            Assert.Equal("acb", order());

            // Turns b's status off, then edits b within this site and reads back its new title b2.
            Assert.True(Api("WebInfoLinkStatus", "id=" + ids[1] + "&status=false", c => c.WebInfoLinkStatus(site, filter)).success);
            Assert.False(WebInfoLinkManager.GetModelbyId(ids[1]).Status);
            // the edit finds the record in this site
            Assert.Equal("location", Api("WebInfoLinkEdit", "id=" + ids[1] + "&LinkChannelId=" + lid + "&Title=b2", c => c.WebInfoLinkEdit(site)).content);
            Assert.Equal("b2", WebInfoLinkManager.GetModelbyId(ids[1]).Title);
            // Copy b2, then delete a: three links plus the copy minus a leaves 3 in the channel.
            Assert.True(Api("WebInfoLinkCopy", "id=" + ids[1], c => c.WebInfoLinkCopy(site)).success);
            Assert.True(Api("WebInfoLinkDelete", "id=" + ids[0], c => c.WebInfoLinkDelete(site)).success);
            Assert.Equal(3, WebInfoLinkManager.GetCount(m => m.LinkChannelId == lid));

            Assert.Contains("value=\"b2\"", Form("WebInfoLinkEdit", "id=" + ids[1], c => c.WebInfoLinkEdit(site)));
            // Link a was deleted, so its edit form shows the not-found text.
            Assert.Contains("未找到该信息", Form("WebInfoLinkEdit", "id=" + ids[0], c => c.WebInfoLinkEdit(site)));
            Assert.Contains("id=\"Title\"", Form("WebInfoLinkAdd", "lid=" + lid, c => c.WebInfoLinkAdd(site)));
            var list = Page<ManagerDefaultController.ListModel>("WebInfoLinkList", "", c => c.WebInfoLinkList(site)).Content.ToString();
            // The list page wires its status switch to this site's status action and offers the
            // move action.
            Assert.Contains("data-kind=\"switch\" data-url=\"/api/" + site + "/Link_ApiManager/WebInfoLinkStatus\"", list);
            Assert.Contains("WebInfoLinkMove", list);
        }

        /// <summary>
        /// Posts a multipart body with one part named file, or with no part when file is null, to
        /// the upload action. The request carries only the LinkList menu right.
        /// </summary>
        private static ResultModel Upload(long site, string name, byte[] file)
        {
            var body = new MultipartFormDataContent();
            if (file != null) body.Add(new ByteArrayContent(file), "file", name);
            TestRequest.Start("/api/" + site + "/FileUpload/UploadImage", body.ReadAsByteArrayAsync().Result, body.Headers.ContentType.ToString(), "LinkList");
            return new FileUploadController().UploadImage(site);
        }

        [Fact]
        public void UploadsAnImageUnderTheUploadRootWithoutOverwriting()
        {
            // A small byte array, uploaded twice under the same name a.png.
            var png = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            var first = Upload(site, "a.png", png);
            var second = Upload(site, "a.png", png);
            Assert.True(first.success, first.showMessage);
            foreach (var url in new[] { (string)first.content, (string)second.content })
            {
                // Each URL lies under the link-icon upload folder and keeps the .png extension.
                // The file it names under the test folder holds the uploaded bytes.
                Assert.StartsWith("/upload/" + Enum.UploadType.网站链接图标 + "/", url);
                Assert.EndsWith(".png", url);
                Assert.Equal(png, System.IO.File.ReadAllBytes(System.IO.Path.Combine(TestDatabase.Folder, url.TrimStart('/'))));
            }
            // The second upload of a.png gets a different URL, so it does not overwrite the first
            // file.
            Assert.NotEqual(first.content, second.content);
            // A post with no file part is refused with the choose-a-file message.
            var refused = Upload(site, "", null);
            Assert.Equal(new object[] { false, "请选择要上传的文件！" }, new object[] { refused.success, refused.showMessage });
            // The add form for a channel inserted directly, with its id taken from the insert's
            // content, has an upload control. The control is bound to the img field and points at
            // this site's upload URL.
            Assert.Contains("class=\"form-upload\" data-for=\"img\" data-url=\"/api/" + site + "/FileUpload/UploadImage\"", Form("LinkAdd", "lid=" + LinkChannelManager.Insert(new LinkChannel { WebInfoId = site, Title = "up" + tag, LinkChannelDisplay = Enum.LinkChannelDisplay.单图和标题 }).content.Get("ID"), c => c.LinkAdd(site)));
        }

        [Fact]
        public void RefusesWithoutAdminOrMenuRight()
        {
            // A Web API pipeline with the api route, so the API call below passes through the
            // controller's filters rather than being called directly.
            var config = new HttpConfiguration();
            config.Routes.MapHttpRoute("DefaultApi", "api/{webId}/{controller}/{action}");
            using (var client = new HttpClient(new HttpServer(config)))
            {
                // An empty rights list is expected to get the sign-in message, and LinkList alone
                // is expected to get the no-right message.
                foreach (var menus in new[] { new string[0], new[] { "LinkList" } })
                {
                    // The MVC page is run through IController.Execute so its filters apply, and a
                    // refused page sets status 403.
                    var context = TestRequest.Start("/Manager/" + site + "/Link_Manager/LinkAdd", "", "", menus);
                    var route = new RouteData();
                    route.Values["controller"] = "Link_Manager";
                    route.Values["action"] = "LinkAdd";
                    ((IController)new Link_ManagerController()).Execute(new RequestContext(new HttpContextWrapper(context), route));
                    Assert.Equal(403, context.Response.StatusCode);

                    var api = client.PostAsync("http://localhost/api/" + site + "/Link_ApiManager/LinkChannelAdd", new StringContent("Title=" + tag, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
                    Assert.Equal(HttpStatusCode.Forbidden, api.StatusCode);
                    Assert.Contains(menus.Length == 0 ? "请先登录" : "没有权限", api.Content.ReadAsStringAsync().Result);
                }
                // the upload needs a signed-in admin only
                TestRequest.Start("/api/" + site + "/FileUpload/UploadImage");
                Assert.Equal(HttpStatusCode.Forbidden, client.PostAsync("http://localhost/api/" + site + "/FileUpload/UploadImage", new MultipartFormDataContent()).Result.StatusCode);
            }
            // None of the refused calls stored a channel named by the tag.
            Assert.Null(LinkChannelManager.GetModelbyName(site, tag));
        }

        [Fact]
        public void RefusesEmptyFieldAndWritesLogRows()
        {
            // An empty Title is refused with the enter-title message, and no channel with the
            // tagged comment is stored.
            var refused = Api("LinkChannelAdd", "Title=&LinkChannelDisplay=文字链接&comment=" + tag, c => c.LinkChannelAdd(site));
            Assert.False(refused.success);
            Assert.Equal("请输入标题", refused.showMessage);
            Assert.Equal(0, LinkChannelManager.GetCount(m => m.Comment == tag));

            Api("LinkChannelAdd", "Title=志" + tag + "&LinkChannelDisplay=文字链接", c => c.LinkChannelAdd(site));
            // Log rows that mention the tag in their message or data, in id order. The refused add
            // is logged as a failure with empty brackets, and the successful add is logged with
            // its title.
            var rows = PermissionsLogServices.GetAllList(0, m => m.Message.Contains(tag) || m.Data.Contains(tag), m => m.ID);
            Assert.Equal(new[] { "添加链接栏目管理[]失败:请输入标题", "成功添加链接栏目管理[志" + tag + "]" }, rows.Select(m => m.Message));
            var log = rows[1];
            // The row's type is the channel list's category key, LinkChannelList.
            Assert.Equal("LinkChannelList", log.Type);
            // The row stores the admin id, user name, name and client address of the request.
            Assert.Equal(new object[] { 7L, "tester", "测试", "127.0.0.9" }, new object[] { log.AdminId, log.UserName, log.Name, log.AddIp });
            // Data holds the saved record as JSON, including its Title.
            Assert.Contains("\"Title\":\"志" + tag + "\"", log.Data);
        }
    }
}
