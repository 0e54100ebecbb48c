/*
 * Serves the admin POST endpoints for five kinds of link data: links, link channels, site links
 * (WebInfoLink), their channels and their config rows. Each kind has list, add, edit and delete
 * actions, and some also have copy, reset order, move, status or change channel. Every write
 * action reads the post through PostHelper and UI.GetPostValue, calls the matching static manager
 * and replaces its result with the manager's. It then writes a permissions log entry on both
 * success and failure, sets result.content for the page and returns through SetCurrentPostLang.
 * List actions build a predicate from MyExtensions.True plus optional body filters and hand
 * paging, sorting and filtering to the manager. The class keeps no fields of its own; the nested
 * classes at the end are the body shapes bound by the list, move and status actions.
 */
using Lanravia.BLL;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Http;
namespace Lanravia.Controllers
{
    /// <summary>
    /// 链接管理API
    /// </summary>
    public class Link_ApiManagerController : MyApiController
    {
        #region 链接模式
        /// <summary>
        /// 获取titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LinkList")]
        [Description("获取链接管理列表")]
        public ResultModel LinkList(long webId, [FromBody]GetLinkListModel model)
        {
            ResultModel result = new ResultModel("LinkList", 0);
            // Page and page size come from the posted fields page and rp, not from the body model.
            // A missing page means page 1 and a missing rp means 23 rows.
            int pageIndex = PostHelper.GetInt("page", 1);
            int pageSize = PostHelper.GetInt("rp", 23);
            // A page below 1 becomes 1. A size below 1 or above 2000 falls back to 20, not to the
            // default 23, so rp=0 and rp=5000 both give 20-row pages while an absent rp gives 23.
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1 || pageSize > 2000) pageSize = 20;
            // The starting 0 never reaches the client: as an out argument, pageCount must be
            // assigned by GetAllList before ToResultJson reads it.
            long pageCount = 0;
            // The predicate starts from MyExtensions.True and each And narrows it. With no title
            // and no channel in the body, only the site scope added below remains.
            System.Linq.Expressions.Expression<Func<Link, bool>> where = MyExtensions.True<Link>();
            // The title filter is a substring match on Link.title. An empty or whitespace-only
            // value adds no condition at all, rather than matching an empty string.
            if (!string.IsNullOrWhiteSpace(model.title)) where = where.And(li => li.title.Contains(model.title));
            // A channel id of 0 or below means all channels, and a positive id keeps only that
            // channel. The site scope that follows is unconditional and goes through the link's
            // LinkChannel, so a link is listed only under the site its channel belongs to.
            if (model.LinkChannelId > 0) where = where.And(li => li.LinkChannelId == model.LinkChannelId);
            where = where.And(li => li.LinkChannel.WebInfoId == webId);
            // start carries the 1-based page number itself, not a row offset. For page=3 and
            // rp=10, GetAllList receives 10 and 3, not 10 and 20.
            int limit = pageSize, start = pageIndex;
            // Sort keys go into a dictionary from key expression to flag. LinkChannelId is added
            // first and pid second, and both get false.
            var orderBy = new Dictionary<System.Linq.Expressions.Expression<Func<Link, object>>, bool>();
            orderBy.Add(m => m.LinkChannelId, false);
            orderBy.Add(m => m.pid, false);
            // The where and orderBy objects go straight to LinkManager, so this controller does no
            // sorting or slicing of its own.
            var list = LinkManager.GetAllList(limit, start, out pageCount, orderBy, where);
            // The grid definition is fetched per call with webId and turns page number, pageCount
            // and rows into the result's data. Set reports success with code 0 and the message
            // 获取数据成功！.
            result.Set(true, 0, "获取数据成功！", LinkManager.GetGrid(webId).ToResultJson(pageIndex, pageCount, list), false);
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 编辑title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LinkEdit")]
        [Description("编辑链接管理")]
        public ResultModel LinkEdit(long webId)
        {
            // This initial result is overwritten by LinkManager.Update's return value below, so
            // its name never reaches the client.
            ResultModel result = new ResultModel("LinkEditAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // A fresh Link is built from the post rather than loaded from storage. A missing id
            // field leaves ID at 0.
            Link model = new Link();
            model.ID = PostHelper.GetLong("id", 0);
            // LinkChannelId is read before GetFormValidator because the validator set is chosen by
            // webId and this channel id. Reading it afterwards would build the form with the
            // model's default channel 0.
            model.LinkChannelId = PostHelper.GetLong("LinkChannelId");
            // The log text is fixed here from the posted id. For example, id 42 gives
            // 修改链接管理[ID:42].
            string alog = $"修改链接管理[ID:{model.ID.ToString()}]";
            // UI.GetPostValue receives the model and the validator array built for this site and
            // channel, with the same "1" argument that LinkAdd uses.
            UI.GetPostValue(model, LinkManager.GetFormValidator(webId,model.LinkChannelId,"1").formValidatorArray);
            // Update gets webId alongside the model. Its ResultModel replaces result wholesale,
            // including the success and showMessage values read below.
            result = LinkManager.Update(model, webId);
            if (result.success)
            {
                // Both branches log under LinkLogType.LinkList with the admin's ID, user name and
                // name. Success prefixes 成功, failure appends 失败: and the manager's showMessage,
                // and the model itself goes along as the log's data.
                PermissionsLogManager.Insert(PermissionsLogType.LinkLogType.LinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                // content is set to location only on success. On failure it keeps whatever Update
                // returned.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkLogType.LinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 添加title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LinkAdd")]
        [Description("添加链接管理")]
        public ResultModel LinkAdd(long webId)
        {
            ResultModel result = new ResultModel("LinkAddAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            Link model = new Link();
            // Unlike LinkEdit, no id is read, so the model's ID stays at its default when Insert
            // receives it.
            model.LinkChannelId = PostHelper.GetLong("LinkChannelId");
            UI.GetPostValue(model, LinkManager.GetFormValidator(webId, model.LinkChannelId, "1").formValidatorArray);
            // The log text is built after GetPostValue so that it contains the posted title.
            // LinkEdit builds its text from the id and does so before GetPostValue.
            string alog = $"添加链接管理[{model.title}]";
            // Insert also receives webId, like Update does in LinkEdit.
            result = LinkManager.Insert(model, webId);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkLogType.LinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                // On success the client gets a query string naming the channel; for example,
                // channel 7 gives ?lid=7. The edit actions return location instead.
                result.content = "?lid=" + (model.LinkChannelId).ToString();
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkLogType.LinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 删除titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LinkDelete")]
        [Description("删除链接管理")]
        public ResultModel LinkDelete(long webId)
        {
            ResultModel result = new ResultModel("LinkDeleteAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // ids come from the comma-separated id field; for example, "3,5" gives [3, 5].
            List<long> ids = PostHelper.GetLongList("id", ',');
            // A null or empty list stops here with code 10000. The manager is not called and
            // nothing is logged.
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                // The ids are serialized to JSON for the log text, so [3, 5] appears as
                // [ID:[3,5]]资料.
                string alog = $"删除链接管理[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                // DeleteList gets webId first and then the whole list, and returns one ResultModel
                // for the whole batch.
                result = LinkManager.DeleteList(webId, ids);
                if (result.success)
                {
                    // Here the log's data argument is the id list rather than a model.
                    PermissionsLogManager.Insert(PermissionsLogType.LinkLogType.LinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, ids);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.LinkLogType.LinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, ids);
                }
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// Copies the selected links with LinkManager.CopyList(webId, ids). It is guarded by the
        /// same LinkAdd name as adding, and its id parsing, empty-list stop and logging follow
        /// LinkDelete.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LinkAdd")]
        [Description("复制链接信息")]
        public ResultModel LinkCopy(long webId)
        {
            ResultModel result = new ResultModel("LinkCopyAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                string alog = $"复制链接信息[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                result = LinkManager.CopyList(webId, ids);
                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.LinkLogType.LinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, ids);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.LinkLogType.LinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, ids);
                }
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region 链接模式栏目
        /// <summary>
        /// 链接模式栏目获取titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LinkChannelList")]
        [Description("获取链接栏目管理列表")]
        public ResultModel LinkChannelList(long webId, [FromBody]GetLinkChannelListModel model)
        {
            ResultModel result = new ResultModel("LinkChannelList", 0);
            int pageIndex = PostHelper.GetInt("page", 1);
            int pageSize = PostHelper.GetInt("rp", 23);
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1 || pageSize > 2000) pageSize = 20;
            long pageCount = 0;
            // Channels are filtered by an optional title substring and the site scope. There is no
            // channel-id filter, unlike the link list.
            System.Linq.Expressions.Expression<Func<LinkChannel, bool>> where = MyExtensions.True<LinkChannel>();
            if (!string.IsNullOrWhiteSpace(model.Title)) where = where.And(li => li.Title.Contains(model.Title));
            where = where.And(li => li.WebInfoId == webId);
            // The channel list is fetched one page at a time, sorted by ID; GetAllList fills
            // pageCount with the total.
            var list = LinkChannelManager.GetAllList(pageSize, pageIndex, out pageCount, m => m.ID, false, where);
            // Unlike LinkManager.GetGrid, the channel grid takes no webId.
            result.Set(true, 0, "获取数据成功！", LinkChannelManager.GetGrid().ToResultJson(pageIndex, pageCount, list), false);
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 链接模式栏目编辑title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LinkChannelEdit")]
        [Description("编辑链接栏目管理")]
        public ResultModel LinkChannelEdit(long webId)
        {
            ResultModel result = new ResultModel("LinkChannelEditAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            LinkChannel model = new LinkChannel();
            // The site comes from the route, so the duplicate-title check looks in this site.
            model.ID = PostHelper.GetLong("id", 0);
            model.WebInfoId = webId;
            string alog = $"修改链接栏目管理[ID:{model.ID.ToString()}]";
            // GetFormValidator here takes only "1", with no site or channel, so every channel edit
            // builds the same field list.
            UI.GetPostValue(model, LinkChannelManager.GetFormValidator("1").formValidatorArray);
            // Update takes only the model, so the site reaches the manager through model.WebInfoId
            // set above.
            result = LinkChannelManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkChannelLogType.LinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkChannelLogType.LinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 链接模式栏目添加title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LinkChannelAdd")]
        [Description("添加链接栏目管理")]
        public ResultModel LinkChannelAdd(long webId)
        {
            ResultModel result = new ResultModel("LinkChannelAddAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            LinkChannel model = new LinkChannel();
            UI.GetPostValue(model, LinkChannelManager.GetFormValidator("1").formValidatorArray);
            // WebInfoId is assigned after GetPostValue, so whatever GetPostValue did to the model,
            // Insert sees the route's webId.
            model.WebInfoId = webId;
            string alog = $"添加链接栏目管理[{model.Title}]";
            result = LinkChannelManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkChannelLogType.LinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                // Channel adds return location, while link adds return ?lid= with the channel.
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.LinkChannelLogType.LinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 链接模式栏目删除titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("LinkChannelDelete")]
        [Description("删除链接栏目管理")]
        public ResultModel LinkChannelDelete(long webId)
        {
            ResultModel result = new ResultModel("LinkChannelDeleteAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                string alog = $"删除链接栏目管理[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                // As with links, DeleteList is given webId before the id list.
                result = LinkChannelManager.DeleteList(webId, ids);
                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.LinkChannelLogType.LinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, ids);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.LinkChannelLogType.LinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, ids);
                }
            }
            return result.SetCurrentPostLang();
        }

        #endregion
        #region 通用栏目链接
        /// <summary>
        /// 通用栏目获取titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkList")]
        [Description("获取通用栏目链接管理列表")]
        public ResultModel WebInfoLinkList(long webId, [FromBody]GetWebInfoLinkListModel model)
        {
            ResultModel result = new ResultModel("WebInfoLinkList", 0);
            int pageIndex = PostHelper.GetInt("page", 1);
            int pageSize = PostHelper.GetInt("rp", 23);
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1 || pageSize > 2000) pageSize = 20;
            long pageCount = 0;
            // Paging and filters match the link list. The site scope, however, uses
            // WebInfoLink.WebInfoId directly instead of going through the channel.
            System.Linq.Expressions.Expression<Func<WebInfoLink, bool>> where = MyExtensions.True<WebInfoLink>();
            if (!string.IsNullOrWhiteSpace(model.Title)) where = where.And(li => li.Title.Contains(model.Title));
            if (model.LinkChannelId > 0) where = where.And(li => li.LinkChannelId == model.LinkChannelId);
            where = where.And(li => li.WebInfoId == webId);
            int limit = pageSize, start = pageIndex;
            // Three sort keys are added in order: LinkChannelId with false, then SortTime and ID
            // with true. ID comes last, so it can break ties the first two leave.
            var orderBy = new Dictionary<System.Linq.Expressions.Expression<Func<WebInfoLink, object>>, bool>();
            orderBy.Add(m => m.LinkChannelId, false);
            orderBy.Add(m => m.SortTime, true);
            orderBy.Add(m => m.ID, true);
            var list = WebInfoLinkManager.GetAllList(limit, start, out pageCount, orderBy, where);
            // As with links, the grid is fetched with webId.
            result.Set(true, 0, "获取数据成功！", WebInfoLinkManager.GetGrid(webId).ToResultJson(pageIndex, pageCount, list), false);
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 通用栏目编辑title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkEdit")]
        [Description("编辑通用栏目链接管理")]
        public ResultModel WebInfoLinkEdit(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkEditAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoLink model = new WebInfoLink();
            model.ID = PostHelper.GetLong("id", 0);
            // LinkChannelId must be set before the validator is built, since GetFormValidator
            // takes it. Unlike LinkManager's version, this one gets no webId.
            model.LinkChannelId= PostHelper.GetLong("LinkChannelId");
            string alog = $"修改通用栏目链接管理[ID:{model.ID.ToString()}]";
            UI.GetPostValue(model, WebInfoLinkManager.GetFormValidator(model.LinkChannelId, "1").formValidatorArray);
            
            // Update receives only the model, with no webId argument: the site goes in the model.
            model.WebInfoId = webId;
            result = WebInfoLinkManager.Update(model);
            if (result.success)
            {
                // The log type WebInfoLinkLogType.WebInfoLinkList is shared by every WebInfoLink
                // action, including move and status.
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 通用栏目添加title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkAdd")]
        [Description("添加通用栏目链接管理")]
        public ResultModel WebInfoLinkAdd(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkAddAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoLink model = new WebInfoLink();
            model.LinkChannelId = PostHelper.GetLong("LinkChannelId");
            // The order differs from WebInfoLinkEdit: here WebInfoId is assigned before
            // GetPostValue runs rather than after it.
            model.WebInfoId = webId;
            UI.GetPostValue(model, WebInfoLinkManager.GetFormValidator(model.LinkChannelId, "1").formValidatorArray);
            string alog = $"添加通用栏目链接管理[{model.Title}]";
            result = WebInfoLinkManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                // As with links, a successful add returns ?lid= with the channel; for example,
                // channel 4 gives ?lid=4.
                result.content = "?lid=" + (model.LinkChannelId).ToString();
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 通用栏目删除titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkDelete")]
        [Description("删除通用栏目链接管理")]
        public ResultModel WebInfoLinkDelete(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkDeleteAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                string alog = $"删除通用栏目链接管理[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                // Same flow as LinkDelete: webId first, one result for the whole id list, and the
                // ids logged as data.
                result = WebInfoLinkManager.DeleteList(webId, ids);
                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, ids);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, ids);
                }
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// Copies the selected site links with WebInfoLinkManager.CopyList(webId, ids). It is
        /// guarded by the WebInfoLinkAdd name, and its empty-list stop and logging match
        /// WebInfoLinkDelete.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkAdd")]
        [Description("复制通用栏目链接")]
        public ResultModel WebInfoLinkCopy(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkCopyAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                string alog = $"复制通用栏目链接信息[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                result = WebInfoLinkManager.CopyList(webId, ids);
                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, ids);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, ids);
                }
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// Hands the selected ids and webId to WebInfoLinkManager.ResetOrder, and the resulting
        /// order is decided there. It is guarded by WebInfoLinkAdd like copy, with the same code
        /// 10000 stop on an empty list.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkAdd")]
        [Description("重置通用栏目链接排序")]
        public ResultModel WebInfoLinkResetOrder(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkResetOrderAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                string alog = $"重置通用栏目链接排序[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                result = WebInfoLinkManager.ResetOrder(webId, ids);
                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, ids);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, ids);
                }
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 编辑通用栏目链接排序title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkEdit")]
        [Description("编辑通用栏目链接排序")]
        public ResultModel WebInfoLinkMove(long webId, [FromBody]GetWebInfoLinkListModel model)
        {
            // The name WebInfoLinkEditAPI is shared with WebInfoLinkEdit and WebInfoLinkStatus.
            // Here too it is replaced by the manager's result.
            ResultModel result = new ResultModel("WebInfoLinkEditAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            // A missing id gives 0, and a missing move field gives true. A post with only an id
            // therefore passes up = true to MoveOrderBy.
            long id = PostHelper.GetLong("id", 0);
            bool up = PostHelper.GetBool("move", true);
            string alog = $"修改通用栏目链接排序[ID:{id.ToString()}]";
            // The predicate repeats the title and channel filters of WebInfoLinkList from the same
            // body model type but leaves out the site scope. webId goes to MoveOrderBy as its own
            // argument instead.
            System.Linq.Expressions.Expression<Func<WebInfoLink, bool>> where = MyExtensions.True<WebInfoLink>();
            if (!string.IsNullOrWhiteSpace(model.Title)) where = where.And(li => li.Title.Contains(model.Title));
            if (model.LinkChannelId > 0) where = where.And(li => li.LinkChannelId == model.LinkChannelId);
            result = WebInfoLinkManager.MoveOrderBy(id, webId, up, where);
            if (result.success)
            {
                // The body model, not the id, is the log's data argument, although the log text
                // names the id.
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                // Move and status clear content to null, whereas delete, copy and reset order set
                // an empty string.
                result.content = null;
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 编辑通用栏目链接状态title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkEdit")]
        [Description("编辑通用栏目链接状态")]
        public ResultModel WebInfoLinkStatus(long webId, [FromBody]GetWebInfoLinkListModel model)
        {
            ResultModel result = new ResultModel("WebInfoLinkEditAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            long id = PostHelper.GetLong("id", 0);
            string alog = $"修改通用栏目链接状态[ID:{id.ToString()}]";
            // The new state comes from the posted status field, false when absent. The bound body
            // model is used only as log data.
            result = WebInfoLinkManager.Status(id, webId,PostHelper.GetBool("status", false));
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                result.content = null;
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkLogType.WebInfoLinkList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region 通用栏目链接模式栏目
        /// <summary>
        /// 通用链接栏目获取titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkChannelList")]
        [Description("获取通用链接栏目管理列表")]
        public ResultModel WebInfoLinkChannelList(long webId, [FromBody]GetWebInfoLinkChannelListModel model)
        {
            ResultModel result = new ResultModel("WebInfoLinkChannelList", 0);
            int pageIndex = PostHelper.GetInt("page", 1);
            int pageSize = PostHelper.GetInt("rp", 23);
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1 || pageSize > 2000) pageSize = 20;
            long pageCount = 0;
            System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, bool>> where = MyExtensions.True<WebInfoLinkChannel>();
            if (!string.IsNullOrWhiteSpace(model.Title)) where = where.And(li => li.Title.Contains(model.Title));
            // Fetched one page at a time, sorted by ID; GetAllList fills pageCount with the total.
            var list = WebInfoLinkChannelManager.GetAllList(pageSize, pageIndex, out pageCount, m => m.ID, false, where);
            // The grid here is fetched with no arguments, as for link channels.
            result.Set(true, 0, "获取数据成功！", WebInfoLinkChannelManager.GetGrid().ToResultJson(pageIndex, pageCount, list), false);
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 通用链接栏目编辑title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkChannelEdit")]
        [Description("编辑通用链接栏目管理")]
        public ResultModel WebInfoLinkChannelEdit(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkChannelEditAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoLinkChannel model = new WebInfoLinkChannel();
            model.ID = PostHelper.GetLong("id", 0);
            string alog = $"修改通用链接栏目管理[ID:{model.ID.ToString()}]";
            // Update receives only the model built from the posted id and the fields GetPostValue
            // handles with the "1" validator set.
            UI.GetPostValue(model, WebInfoLinkChannelManager.GetFormValidator("1").formValidatorArray);
            result = WebInfoLinkChannelManager.Update(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkChannelLogType.WebInfoLinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkChannelLogType.WebInfoLinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 通用链接栏目添加title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkChannelAdd")]
        [Description("添加通用链接栏目管理")]
        public ResultModel WebInfoLinkChannelAdd(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkChannelAddAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoLinkChannel model = new WebInfoLinkChannel();
            UI.GetPostValue(model, WebInfoLinkChannelManager.GetFormValidator("1").formValidatorArray);
            string alog = $"添加通用链接栏目管理[{model.Title}]";
            result = WebInfoLinkChannelManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkChannelLogType.WebInfoLinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, model);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkChannelLogType.WebInfoLinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, model);
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 通用链接栏目删除titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkChannelDelete")]
        [Description("删除通用链接栏目管理")]
        public ResultModel WebInfoLinkChannelDelete(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkChannelDeleteAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                string alog = $"删除通用链接栏目管理[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                // This manager's DeleteList takes the id list alone, unlike the other delete
                // actions, which also pass webId.
                result = WebInfoLinkChannelManager.DeleteList(ids);
                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkChannelLogType.WebInfoLinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, ids);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkChannelLogType.WebInfoLinkChannelList, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, ids);
                }
            }
            return result.SetCurrentPostLang();
        }
        #endregion
        #region 通用栏目链接参数
        /// <summary>
        /// 获取titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkConfigList")]
        [Description("获取通用栏目链接参数参数列表")]
        public ResultModel WebInfoLinkConfigList(long webId, [FromBody]GetWebInfoLinkConfigModel model)
        {
            ResultModel result = new ResultModel("WebInfoLinkConfigList", 0);
            int pageIndex = PostHelper.GetInt("page", 1);
            int pageSize = PostHelper.GetInt("rp", 23);
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1 || pageSize > 2000) pageSize = 20;
            long pageCount = 0;
            // The filters are a positive channel id, a title substring and a name substring. Each
            // is skipped when blank or not positive, and all that are present are combined with
            // And.
            System.Linq.Expressions.Expression<Func<WebInfoLinkConfig, bool>> where = MyExtensions.True<WebInfoLinkConfig>();
            if (model.LinkChannelId > 0) where = where.And(li => li.LinkChannelId == model.LinkChannelId);
            if (!string.IsNullOrWhiteSpace(model.Title)) where = where.And(li => li.Title.Contains(model.Title));
            if (!string.IsNullOrWhiteSpace(model.Name)) where = where.And(li => li.Name.Contains(model.Name));
            int limit = pageSize, start = pageIndex;
            // Rows are sorted by LinkChannelId then Pid, both flagged false, in the same way as
            // the link list's LinkChannelId then pid.
            var orderBy = new Dictionary<System.Linq.Expressions.Expression<Func<WebInfoLinkConfig, object>>, bool>();
            orderBy.Add(m => m.LinkChannelId, false);
            orderBy.Add(m => m.Pid, false);
            var list = WebInfoLinkConfigManager.GetAllList(limit, start, out pageCount, orderBy, where);
            result.Set(true, 0, "获取数据成功！", WebInfoLinkConfigManager.GetGrid().ToResultJson(pageIndex, pageCount, list), false);
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 编辑title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkConfigEdit")]
        [Description("编辑通用栏目链接参数参数信息")]
        public ResultModel WebInfoLinkConfigEdit(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkConfigEditAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoLinkConfig model = new WebInfoLinkConfig();
            model.ID = PostHelper.GetLong("id", 0);
            string alog = $"修改通用栏目链接参数参数信息[ID:{model.ID.ToString()}]";
            UI.GetPostValue(model, WebInfoLinkConfigManager.GetFormValidator("1").formValidatorArray);
            result = WebInfoLinkConfigManager.Update(model);
            if (result.success)
            {
                // Config add, edit, delete and copy call PermissionsLogManager.Insert without a
                // data argument. Only ChangeChannel passes the ids.
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog);
                result.content = "location";
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 添加title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkConfigAdd")]
        [Description("添加通用栏目链接参数参数信息")]
        public ResultModel WebInfoLinkConfigAdd(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkConfigAddAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            WebInfoLinkConfig model = new WebInfoLinkConfig();
            UI.GetPostValue(model, WebInfoLinkConfigManager.GetFormValidator("1").formValidatorArray);
            // The log text uses Name rather than Title, and it is read after GetPostValue so that
            // the posted value is in it.
            string alog = $"添加通用栏目链接参数参数信息[{model.Name}]";
            result = WebInfoLinkConfigManager.Insert(model);
            if (result.success)
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog);
                // A successful add returns ?lid= with the posted channel; for example, channel 12
                // gives ?lid=12.
                result.content = "?lid="+(model.LinkChannelId).ToString();
            }
            else
            {
                PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage);
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// 删除titleList
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkConfigDelete")]
        [Description("删除通用栏目链接参数参数信息")]
        public ResultModel WebInfoLinkConfigDelete(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkConfigDeleteAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                string alog = $"删除通用栏目链接参数参数参数信息[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                // The argument order here is ids then webId, the reverse of the LinkManager,
                // LinkChannelManager and WebInfoLinkManager DeleteList calls.
                result = WebInfoLinkConfigManager.DeleteList(ids, webId);
                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage);
                }
            }
            return result.SetCurrentPostLang();
        }

        /// <summary>
        /// Copies config rows with WebInfoLinkConfigManager.CopyList(ids), which takes no webId. It
        /// is guarded by the WebInfoLinkConfigAdd name and has the same empty-list stop as delete.
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkConfigAdd")]
        [Description("复制通用栏目链接参数")]
        public ResultModel WebInfoLinkConfigCopy(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkConfigCopyAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                string alog = $"复制通用栏目链接参数[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                result = WebInfoLinkConfigManager.CopyList(ids);
                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage);
                }
            }
            return result.SetCurrentPostLang();
        }
        /// <summary>
        /// 修改信息栏目title
        /// </summary>
        [HttpPost]
        [ApiAdminValidate("WebInfoLinkConfigEdit")]
        [Description("修改信息分类")]
        public ResultModel WebInfoLinkConfigChangeChannel(long webId)
        {
            ResultModel result = new ResultModel("WebInfoLinkConfigChangeChannelAPI", 0);
            //验证登录
            AuthorizeIdentity<PermissionsAdmin> admin = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            List<long> ids = PostHelper.GetLongList("id", ',');
            if (ids == null || ids.Count == 0) result.Set(false, 10000, "请选择要操作的信息");
            else
            {
                // The target channel is read from a field whose name joins the config grid's
                // tableId with _channelId. For a tableId of cfg the field would be cfg_channelId,
                // so changing the grid's tableId changes what the client must post.
                long channelId = PostHelper.GetLong(WebInfoLinkConfigManager.GetGrid().tableId + "_channelId");
                string alog = $"修改信息分类[ID:" + JsonHelper.ToJsonString(ids) + "]资料";
                // ChangeChannel gets the channel first and the id list second, and returns one
                // result for the batch.
                result = WebInfoLinkConfigManager.ChangeChannel(channelId, ids);
                if (result.success)
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, "成功" + alog, ids);
                    result.content = "";
                }
                else
                {
                    PermissionsLogManager.Insert(PermissionsLogType.WebInfoLinkConfigLogType.WebInfoLinkConfig, admin.UserModel.ID, admin.UserModel.UserName, admin.UserModel.Name, alog + "失败:" + result.showMessage, ids);
                }
            }
            return result.SetCurrentPostLang();
        }
        #endregion

        /// <summary>
        /// 需要接收的参数
        /// </summary>
        public class GetLinkListModel
        {
            /// <summary>
            /// Bound from the request body. The lowercase title is matched against Link.title, and
            /// a null or blank value adds no filter.
            /// </summary>
            public string title { set; get; }
            
            /// <summary>
            /// A value of 0 or below means no channel filter. A positive value limits the link list
            /// to that channel.
            /// </summary>
            public long LinkChannelId { set; get; }
        }

        #region 链接模式栏目
        /// <summary>
        /// 需要接收的参数
        /// </summary>
        public class GetLinkChannelListModel
        {
            /// <summary>
            /// A substring filter on LinkChannel.Title. A blank value means no filter.
            /// </summary>
            public string Title { set; get; }
        }
        #endregion
        #region 通用栏目链接
        /// <summary>
        /// 需要接收的参数
        /// </summary>
        public class GetWebInfoLinkListModel
        {
            /// <summary>
            /// This type is also bound by WebInfoLinkMove and WebInfoLinkStatus. In move it narrows
            /// the predicate passed to MoveOrderBy; in status it is only logged.
            /// </summary>
            public string Title { set; get; }
            
            /// <summary>
            /// A positive value limits the list and move predicates to one channel, and 0 or below
            /// leaves them unfiltered.
            /// </summary>
            public long LinkChannelId { set; get; }
        }
        #endregion
        #region 通用栏目链接模式栏目
        /// <summary>
        /// 需要接收的参数
        /// </summary>
        public class GetWebInfoLinkChannelListModel
        {
            /// <summary>
            /// A title substring for WebInfoLinkChannelList. Blank means no filter.
            /// </summary>
            public string Title { set; get; }
        }
        #endregion
        #region 通用栏目链接参数
        /// <summary>
        /// 需要接收的参数
        /// </summary>
        public class GetWebInfoLinkConfigModel
        {
            /// <summary>
            /// A positive value limits the config list to one channel.
            /// </summary>
            public long LinkChannelId { set; get; }
            
            public string Title { set; get; }
            
            /// <summary>
            /// A substring filter on config Name, separate from Title. Both can apply at once, and
            /// each narrows the result further.
            /// </summary>
            public string Name { set; get; }
        }
        #endregion
    }
}
