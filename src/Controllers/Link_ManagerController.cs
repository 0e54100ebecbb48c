/*
 * Serves the GET pages of a back office for links, link channels, per-site links and their
 * channels, and link parameter records. Each action loads the site for webId from the cache and
 * returns 404 when Check404 rejects it. It then builds a ListModel or AddModel and renders a grid
 * or a form through SystemUIHelper. Script tags collect in a StringBuilder that becomes ScriptCss,
 * and the model goes to the shared List.cshtml or Add.cshtml view. Forms are set to post to
 * Link_ApiManager under the action's own name. Pages with a LinkChannelId select reload on change,
 * passing lid so the form is rebuilt for the chosen channel.
 */
using Lanravia.BLL;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Linq;
using System.ComponentModel;
using Lanravia.Enum;

namespace Lanravia.Controllers
{
    /// <summary>
    /// Derives from ManagerDefaultController, whose nested ListModel and AddModel types carry the
    /// site, page title, rendered HTML and script block to the shared Manager views. Every action
    /// here is an HttpGet taking webId and tagged with a PageAdminValidate key identical to its own
    /// name.
    /// </summary>
    public class Link_ManagerController : ManagerDefaultController
    {
        #region 链接管理

        /// <summary>
        /// 链接管理列表
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("LinkList")]
        [Description("链接管理列表")]
        public ActionResult LinkList(long webId)
        {
            // The site record comes from the cache by webId. When Check404 (called with true)
            // returns false, the request ends with a 404 before any model, grid or script is
            // built. Every action in this controller starts with this same guard.
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            // ListModel pairs the site with the page title, and the list view shows the title
            // alongside the grid HTML set below.
            var t = new Models.ManagerDefaultController.ListModel(webInfo, "链接管理列表");
            // GetGrid receives webId here, so the grid is built for this site's links. SetLanguage
            // applies the site's language and its search, button, grid and alert translations
            // before ToHtml renders it. The returned pair carries the HTML in Value and the script
            // paths the grid needs in Key.
            var result = SystemUIHelper.ToHtml(LinkManager.GetGrid(webId).SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            t.Content = new HtmlString(result.Value);
            // All page scripts go into this one builder and are emitted in the order they are
            // appended. The first entry is the iframe script produced for the "main" system URL.
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            // The grid's own script paths from result.Key are combined with the common required
            // list from GetRequiredScriptList(true), then turned into script tags, so the page
            // receives both sets.
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            // ScriptCss is assigned once, after the last Append; text appended to the builder
            // after this line would not reach the view.
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/List.cshtml", t);
        }

        /// <summary>
        /// 编辑链接管理
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("LinkEdit")]
        [Description("编辑链接管理")]
        public ActionResult LinkEdit(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            // AddModel is the model for form pages; FormItemList receives the rendered fields and
            // ScriptCss the scripts, both read by Add.cshtml.
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "编辑链接管理");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            // The record id comes from the query string rather than the action parameters.
            // GetModelbyId also receives webId, and a null result sends the page into the
            // not-found branch below.
            var id = GetHelper.GetLong("id");
            var model = LinkManager.GetModelbyId(id, webId);
            if (model != null)
            {
                // A nonzero lid overrides the stored channel before the form is built, so the
                // fields follow the channel just chosen in the select. For example, editing a link
                // stored under channel 3 with ?id=12&lid=5 builds the validator for channel 5
                // while the other values still come from record 12. A zero lid leaves channel 3 in
                // place.
                var linkchannelid = GetHelper.GetLong("lid");
                if (linkchannelid != 0)
                {
                    model.LinkChannelId = linkchannelid;
                }
                // The validator depends on both the site and the channel, so the field set can
                // change per channel. ToSetHtml fills the fields from the model, and the pair it
                // returns has the HTML in Value and the needed script paths in Key, as on the list
                // pages.
                var result = SystemUIHelper.ToSetHtml(LinkManager.GetFormValidator(webId, model.LinkChannelId).SetPostFormValidator("Link_ApiManager", "LinkEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            }
            else
            {
                // When no record is found, a blank Link is rendered with channel 0 so the page
                // still has a form and its scripts. The alert script is then added after those
                // scripts.
                model = new Lanravia.Models.Link();
                var result = SystemUIHelper.ToSetHtml(LinkManager.GetFormValidator(webId, 0).SetPostFormValidator("Link_ApiManager", "LinkEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
                // The not-found alert is wrapped by GetJqueryScript and followed by
                // Environment.NewLine, which separates it from the binding script appended next.
                sbscript.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            // This runs on both branches. The server writes id into the script as digits: for id
            // 12 and a selected option value 5, the browser navigates to "?id=12&lid=5". That
            // reload reaches the lid override above. encodeURIComponent keeps option values with
            // special characters valid in the query string.
            sbscript.Append(ScriptHelper.GetJqueryScript(Lanravia.ScriptHelper.GetBindScript("#LinkChannelId", "change", "var url = \"?id=" + id + "&lid=\" + encodeURIComponent($(this).find(\"option:selected\").val());" + Environment.NewLine
                + "window.location.href = url; ")));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }

        /// <summary>
        /// 添加链接管理
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("LinkAdd")]
        [Description("添加链接管理")]
        public ActionResult LinkAdd(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            // Same page layout as the edit action, but the form starts from a new record instead
            // of a lookup.
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "添加链接管理");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            // lid is copied to the new model without a zero check, so the validator is built for
            // whatever channel value was read, including 0 when that is the value returned.
            var linkid = GetHelper.GetLong("lid");
            var model = new Models.Link();
            model.LinkChannelId = linkid;
            // The form posts under the action name LinkAdd, so submitting creates a record rather
            // than updating one.
            var result = SystemUIHelper.ToSetHtml(LinkManager.GetFormValidator(webId, model.LinkChannelId).SetPostFormValidator("Link_ApiManager", "LinkAdd", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            t.FormItemList = new HtmlString(result.Value);
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            // With no record yet, the reload URL carries only lid. Choosing option value 7
            // navigates to "?lid=7", which rebuilds this form for channel 7.
            sbscript.Append(ScriptHelper.GetJqueryScript(Lanravia.ScriptHelper.GetBindScript("#LinkChannelId", "change", "var url = \"?lid=\" + encodeURIComponent($(this).find(\"option:selected\").val());" + Environment.NewLine
                + "window.location.href = url; ")));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }


        #endregion

        #region 栏目

        /// <summary>
        /// 链接栏目管理列表
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("LinkChannelList")]
        [Description("链接栏目管理列表")]
        public ActionResult LinkChannelList(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.ListModel(webInfo, "链接栏目管理列表");
            // Unlike the link grid, GetGrid takes no webId here.
            var result = SystemUIHelper.ToHtml(LinkChannelManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            t.Content = new HtmlString(result.Value);
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/List.cshtml", t);
        }

        /// <summary>
        /// 编辑链接栏目管理
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("LinkChannelEdit")]
        [Description("编辑链接栏目管理")]
        public ActionResult LinkChannelEdit(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "编辑链接栏目管理");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            var id = GetHelper.GetLong("id");
            // The channel is looked up by id alone, and the site is checked on the next line.
            var model = LinkChannelManager.GetModelbyId(id);
            // A channel whose WebInfoId differs from webId is treated like a missing one: the
            // blank form and the not-found alert are shown instead of its data.
            if (model != null && model.WebInfoId == webId)
            {
                // GetFormValidator takes no channel argument, so the field set is fixed. This page
                // binds no change handler, and lid plays no part in it.
                var result = SystemUIHelper.ToSetHtml(LinkChannelManager.GetFormValidator().SetPostFormValidator("Link_ApiManager", "LinkChannelEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            }
            else
            {
                model = new Lanravia.Models.LinkChannel();
                var result = SystemUIHelper.ToSetHtml(LinkChannelManager.GetFormValidator().SetPostFormValidator("Link_ApiManager", "LinkChannelEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
                // The not-found alert is the last script appended on this page, since no
                // channel-select binding follows the if/else here.
                sbscript.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }

        /// <summary>
        /// 添加链接栏目管理
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("LinkChannelAdd")]
        [Description("添加链接栏目管理")]
        public ActionResult LinkChannelAdd(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "添加链接栏目管理");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            var linkchannelid = GetHelper.GetLong("lid");
            // A new, empty LinkChannel fills the form. No query value is copied into it before
            // rendering.
            var model = new Lanravia.Models.LinkChannel();
            var result = SystemUIHelper.ToSetHtml(LinkChannelManager.GetFormValidator().SetPostFormValidator("Link_ApiManager", "LinkChannelAdd", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            t.FormItemList = new HtmlString(result.Value);
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }

        #endregion

        #region 网站链接
        #region 链接

        /// <summary>
        /// 通用链接管理列表
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("WebInfoLinkList")]
        [Description("通用链接管理列表")]
        public ActionResult WebInfoLinkList(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.ListModel(webInfo, "通用链接管理列表");
            // The per-site link grid is built for webId, the same shape as LinkList but from
            // WebInfoLinkManager.
            var result = SystemUIHelper.ToHtml(WebInfoLinkManager.GetGrid(webId).SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            t.Content = new HtmlString(result.Value);
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/List.cshtml", t);
        }

        /// <summary>
        /// 编辑通用链接管理
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("WebInfoLinkEdit")]
        [Description("编辑通用链接管理")]
        public ActionResult WebInfoLinkEdit(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "编辑通用链接管理");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            var id = GetHelper.GetLong("id");
            // As in LinkEdit, the lookup gets both id and webId, and a null result leads to the
            // blank form with the not-found alert.
            var model = WebInfoLinkManager.GetModelbyId(id, webId);
            if (model != null)
            {
                // Same override as in LinkEdit: a nonzero lid replaces the stored LinkChannelId so
                // the fields match the newly selected channel.
                var linkchannelid = GetHelper.GetLong("lid");
                if (linkchannelid != 0)
                {
                    model.LinkChannelId = linkchannelid;
                }
                // This validator takes only the channel id, not webId, and the form posts to the
                // WebInfoLinkEdit action of Link_ApiManager.
                var result = SystemUIHelper.ToSetHtml(WebInfoLinkManager.GetFormValidator(model.LinkChannelId).SetPostFormValidator("Link_ApiManager", "WebInfoLinkEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            }
            else
            {
                model = new Lanravia.Models.WebInfoLink();
                // The not-found branch renders a blank WebInfoLink with channel 0, mirroring
                // LinkEdit.
                var result = SystemUIHelper.ToSetHtml(WebInfoLinkManager.GetFormValidator(0).SetPostFormValidator("Link_ApiManager", "WebInfoLinkEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
                sbscript.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            // Same reload binding as in LinkEdit: the current id and the selected channel go into
            // the query string, and the page reloads through the override above.
            sbscript.Append(ScriptHelper.GetJqueryScript(Lanravia.ScriptHelper.GetBindScript("#LinkChannelId", "change", "var url = \"?id=" + id + "&lid=\" + encodeURIComponent($(this).find(\"option:selected\").val());" + Environment.NewLine
                + "window.location.href = url; ")));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }

        /// <summary>
        /// 添加通用链接管理
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("WebInfoLinkAdd")]
        [Description("添加通用链接管理")]
        public ActionResult WebInfoLinkAdd(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "添加通用链接管理");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            // lid is applied to the new record without a zero check, as in LinkAdd.
            var linkid = GetHelper.GetLong("lid");
            var model = new Lanravia.Models.WebInfoLink();
            model.LinkChannelId = linkid;
            var result = SystemUIHelper.ToSetHtml(WebInfoLinkManager.GetFormValidator(model.LinkChannelId).SetPostFormValidator("Link_ApiManager", "WebInfoLinkAdd", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            t.FormItemList = new HtmlString(result.Value);
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            // Choosing a channel reloads with only lid, rebuilding this add form for that channel.
            sbscript.Append(ScriptHelper.GetJqueryScript(Lanravia.ScriptHelper.GetBindScript("#LinkChannelId", "change", "var url = \"?lid=\" + encodeURIComponent($(this).find(\"option:selected\").val());" + Environment.NewLine
                + "window.location.href = url; ")));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }

        #endregion
        #region 栏目
        /// <summary>
        /// 通用链接栏目管理列表
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("WebInfoLinkChannelList")]
        [Description("通用链接栏目管理列表")]
        public ActionResult WebInfoLinkChannelList(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.ListModel(webInfo, "通用链接栏目管理列表");
            // This grid, like the link channel grid, is built without webId.
            var result = SystemUIHelper.ToHtml(WebInfoLinkChannelManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            t.Content = new HtmlString(result.Value);
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/List.cshtml", t);
        }

        /// <summary>
        /// 编辑通用链接栏目管理
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("WebInfoLinkChannelEdit")]
        [Description("编辑通用链接栏目管理")]
        public ActionResult WebInfoLinkChannelEdit(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "编辑通用链接栏目管理");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            var id = GetHelper.GetLong("id");
            // Lookup is by id only. Any non-null result is edited, and null falls through to the
            // blank form with the not-found alert.
            var model = WebInfoLinkChannelManager.GetModelbyId(id);
            if (model != null)
            {
                // The channel form has a fixed field set and no select binding, so nothing here
                // depends on lid.
                var result = SystemUIHelper.ToSetHtml(WebInfoLinkChannelManager.GetFormValidator().SetPostFormValidator("Link_ApiManager", "WebInfoLinkChannelEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            }
            else
            {
                model = new Lanravia.Models.WebInfoLinkChannel();
                var result = SystemUIHelper.ToSetHtml(WebInfoLinkChannelManager.GetFormValidator().SetPostFormValidator("Link_ApiManager", "WebInfoLinkChannelEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
                sbscript.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }

        /// <summary>
        /// 添加通用链接栏目管理
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("WebInfoLinkChannelAdd")]
        [Description("添加通用链接栏目管理")]
        public ActionResult WebInfoLinkChannelAdd(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "添加通用链接栏目管理");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            var linkchannelid = GetHelper.GetLong("lid");
            // A new, empty WebInfoLinkChannel fills the form, which posts under
            // WebInfoLinkChannelAdd.
            var model = new Lanravia.Models.WebInfoLinkChannel();
            var result = SystemUIHelper.ToSetHtml(WebInfoLinkChannelManager.GetFormValidator().SetPostFormValidator("Link_ApiManager", "WebInfoLinkChannelAdd", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            t.FormItemList = new HtmlString(result.Value);
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }

        #endregion
        #endregion

        #region 链接通用参数

        /// <summary>
        /// 通用栏目链接参数列表
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("WebInfoLinkConfigList")]
        [Description("通用栏目链接参数列表")]
        public ActionResult WebInfoLinkConfigList(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.ListModel(webInfo, "通用栏目链接参数列表");
            // The parameter grid is built without webId and rendered with the site's language
            // settings.
            var result = SystemUIHelper.ToHtml(WebInfoLinkConfigManager.GetGrid().SetLanguage(webInfo.Language, webInfo.ListSearchTranslate, webInfo.ListButtonTranslate, webInfo.ListGridTranslate, webInfo.AlertTranslate));
            t.Content = new HtmlString(result.Value);
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/List.cshtml", t);
        }

        /// <summary>
        /// 编辑通用栏目链接参数
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("WebInfoLinkConfigEdit")]
        [Description("通用栏目链接参数配置")]
        public ActionResult WebInfoLinkConfigEdit(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "通用栏目链接参数配置");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));
            var id = GetHelper.GetLong("id");
            // Records are found by id alone. A null result shows an empty WebInfoLinkConfig form
            // followed by the not-found alert.
            var model = WebInfoLinkConfigManager.GetModelbyId(id);
            if (model != null)
            {
                var result = SystemUIHelper.ToSetHtml(WebInfoLinkConfigManager.GetFormValidator().SetPostFormValidator("Link_ApiManager", "WebInfoLinkConfigEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            }
            else
            {
                // The blank record lets the form and its scripts render even when id matches
                // nothing.
                model = new Lanravia.Models.WebInfoLinkConfig();
                var result = SystemUIHelper.ToSetHtml(WebInfoLinkConfigManager.GetFormValidator().SetPostFormValidator("Link_ApiManager", "WebInfoLinkConfigEdit", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
                t.FormItemList = new HtmlString(result.Value);
                sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
                sbscript.Append(ScriptHelper.GetJqueryScript("Alert('未找到该信息！',3,'back',false,'error',true);") + Environment.NewLine);
            }
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }

        /// <summary>
        /// 添加通用栏目链接参数
        /// </summary>
        /// <param name="webId"></param>
        /// <returns></returns>
        [HttpGet]
        [Lanravia.Models.PageAdminValidate("WebInfoLinkConfigAdd")]

        [Description("添加通用栏目链接参数")]
        public ActionResult WebInfoLinkConfigAdd(long webId)
        {
            var webInfo = WebInfoManager.GetModelbyCacheId(webId);
            if (!WebInfoManager.Check404(webInfo, true))
                return new HttpNotFoundResult();
            var t = new Models.ManagerDefaultController.AddModel(webInfo, "添加通用栏目链接参数");
            StringBuilder sbscript = new StringBuilder();
            sbscript.Append(ScriptHelper.GetInIframeScript(t.GetSysUrl("main")));


            // The new record is created before lid is read, so the channel can be preset on it.
            var model = new Lanravia.Models.WebInfoLinkConfig();

            // Only a nonzero lid is copied. With lid=4 the form opens with LinkChannelId 4, and a
            // zero lid leaves the new model's default. This page adds no change binding, so lid
            // only comes from the incoming URL.
            var linkchannelid = GetHelper.GetLong("lid");
            if (linkchannelid != 0)
            {
                model.LinkChannelId = linkchannelid;
            }
            // GetFormValidator takes no channel argument here, so lid changes only the prefilled
            // value, not which fields are shown.
            var result = SystemUIHelper.ToSetHtml(WebInfoLinkConfigManager.GetFormValidator().SetPostFormValidator("Link_ApiManager", "WebInfoLinkConfigAdd", "").SetLanguage(webInfo.Language, webInfo.AddEditTranslate), model);
            t.FormItemList = new HtmlString(result.Value);
            sbscript.Append(ScriptHelper.GetScriptPath(SystemUIHelper.GetRequiredScriptList(true).Lanravia_AddRangeOrCover(result.Key)));
            t.ScriptCss = new HtmlString(sbscript.ToString());
            return View("~/Views/Manager/Add.cshtml", t);
        }


        #endregion

    }
}
