/*
 * Business logic for link channel records. It describes the admin grid and the input form, checks
 * and saves inserts and updates, deletes rows, and wraps the LinkChannelServices queries. Insert
 * and Update both run the group "1" form validator first, then a title-uniqueness check per web
 * through GetModelbyName, and only then write. Cached reads (single channels and two dictionaries)
 * share keys that begin with Command plus "_". Every successful write calls RemoveCache, so those
 * entries are rebuilt on the next read. UpdateCount recomputes each channel's Count from
 * LinkManager and writes the results back in one batch.
 */
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.BLL
{
    public class LinkChannelManager
    {
        /// <summary>
        /// Shared prefix for the grid list name, the permission menu keys, the edit/add/delete URLs
        /// and every cache key in this class, e.g. "LinkChannelEdit" or "LinkChannel_5".
        /// </summary>
        private static string Command = "LinkChannel";

        #region 界面

        /// <summary>
        /// 界面表格
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Both lookups are built once per GetGrid call and captured by the column lambdas
            // below, not rebuilt for each row.
            var display = LinkChannelManager.GetDisplayType();
            var webList = WebInfoManager.GetWebInfoList();
            var grid = UIContextBase.SimpleGrid("Link_ApiManager", LinkChannelManager.Command + "List")
                .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat(new GridServiceFun.ServiceExeFun<LinkChannel>((LinkChannel m) =>
                {
                    return m.ID;
                })), false, "left", 50, false, false, ""))
                .AddGridColumn(new GridColumn("网站目录", "WebInfoId", GridServiceFun.Creat(new GridServiceFun.ServiceExeFun<LinkChannel>((LinkChannel m) =>
                {
                    // The web id, as a string, is passed as both the key and the default argument.
                    return webList.Lanravia_GetOrDefault(m.WebInfoId.ToString()??"", m.WebInfoId.ToString() ?? "");
                })), false, "center", 100, false, false, ""))
                .AddGridColumn(new GridColumn("名称", "Title", GridServiceFun.Creat(new GridServiceFun.ServiceExeFun<LinkChannel>((LinkChannel m) =>
                {
                    return m.Title;
                })), false, "left", 200, false, false, ""))
                .AddGridColumn(new GridColumn("类型", "LinkChannelDisplay", GridServiceFun.Creat(new GridServiceFun.ServiceExeFun<LinkChannel>((LinkChannel m) =>
                {
                    // The key is the enum member name, which matches the keys GetDisplayType
                    // builds, so the stored enum value finds its label.
                    return display.Lanravia_GetOrDefault(m.LinkChannelDisplay.ToString(), "");
                })), false, "center", 80, false, false, ""))
                .AddGridColumn(new GridColumn("数量", "count", GridServiceFun.Creat(new GridServiceFun.ServiceExeFun<LinkChannel>((LinkChannel m) =>
                {
                    return m.Count;
                })), false, "center", 80, false, false, ""))
                .AddGridColumn(new GridColumn("更新时间", "lastTime", GridServiceFun.Creat(new GridServiceFun.ServiceExeFun<LinkChannel>((LinkChannel m) =>
                {
                    return TimeHelper.FormatTime(m.LastTime);
                })), false, "center", 120, false, false, ""))
                .AddGridColumn(new GridColumn("更新IP", "lastIp", GridServiceFun.Creat(new GridServiceFun.ServiceExeFun<LinkChannel>((LinkChannel m) =>
                {
                    return m.LastIp;
                })), false, "center", 100, false, false, ""))
                ;

            // Buttons depend on the current admin principal. With no principal or no UserModel,
            // the grid keeps its columns and Title search but gets no edit, add or delete buttons.
            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null)
            {
                // Each button is added only if its own menu key passes CheckMenus, so a user may,
                // for example, edit but not delete.
                if (AdminHelper.CheckMenus(user.UserModel, LinkChannelManager.Command + "Edit").success)
                {
                    // The URL template carries an {id} placeholder, and the button column's value
                    // is the row's ID.
                    grid.AddGridColumnButton(
                        new GridColumnButton("Link_Manager", GridColumnButtonType.modal, "修改", "Edit_ID", GridServiceFun.Creat(new GridServiceFun.ServiceExeFun<LinkChannel>((LinkChannel m) =>
                        {
                            return m.ID;
                        })), "edit", LinkChannelManager.Command + "Edit?id={id}", "", false, "center", 60, false, false));
                }
                if (AdminHelper.CheckMenus(user.UserModel, LinkChannelManager.Command + "Add").success)
                {
                    grid.AddGridButton(
                        new GridButton("Link_Manager", GridButtonType.modal, "Add", "添加", LinkChannelManager.Command + "Add", "add", " "));
                }
                if (AdminHelper.CheckMenus(user.UserModel, LinkChannelManager.Command + "Delete").success)
                {
                    // The delete button uses the same "Link_ApiManager" name as the grid itself
                    // and the modal_post_select type.
                    grid.AddGridButton(
                        new GridButton("Link_ApiManager", GridButtonType.modal_post_select, "Delete", "删除", LinkChannelManager.Command + "Delete", "delete", " "));
                }
            }

            // The search box filters on the Title field.
            grid
                .AddGridSearch(new GridSearch(DoNetControl.inputbox, false, "Title", "标题", "", 100, "", ""))
                ;

            return grid;
        }
        /// <summary>
        /// 检查
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName = "1")
        {
            // The same validator is used by Insert and Update. In Update its item array also
            // limits which fields are copied onto the stored row, so a new editable field must be
            // added here to be saved.
            return UIContextBase.SimpleFormValidator
                ("基本信息", LinkChannelManager.Command + "GetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem((UIContextBase.FormValidatorItem op) =>
                {
                    op
                        .Creat("标题", "Title", DoNetControl.textbox)
                        .SetDefaultValue("")
                        .SetOnShow("请输入标题", "请输入标题", "请输入标题")
                        .SetInputValidator(new InputValidator(FormValidType.length, "1", "50", "标题请输入50字符以内", true, true));
                })
                .AddFormValidatorItem((UIContextBase.FormValidatorItem op) =>
                {
                    op
                        .Creat("类型", "LinkChannelDisplay", DoNetControl.linkage)
                        .SetDefaultValue("")
                        .SetParam(LinkChannelManager.GetDisplayType())
                        .SetOnShow("该功能仅用来控制后台提交信息的字段", "请选择类型", "请选择类型")
                        .SetInputValidator(new InputValidator(FormValidType.length, "1", int.MaxValue.ToString() ?? "", "请选择类型", true, true));
                })
                .AddFormValidatorItem((UIContextBase.FormValidatorItem op) =>
                {
                    // Minimum length 0 makes Param optional. Up to 200 characters are accepted.
                    op
                        .Creat("附加参数", "Param", DoNetControl.textarea)
                        .SetDefaultValue("")
                        .SetOnShow("请输入附加参数", "请输入附加参数", "")
                        .SetInputValidator(new InputValidator(FormValidType.length, "0", "200", "附加参数长度应在200字符之内", true, true));
                })
                .AddFormValidatorItem((UIContextBase.FormValidatorItem op) =>
                {
                    // The comment field follows the same optional, 200-character rule as Param.
                    op
                        .Creat("说明", "comment", DoNetControl.textarea)
                        .SetDefaultValue("")
                        .SetOnShow("请输入说明", "请输入说明", "")
                        .SetInputValidator(new InputValidator(FormValidType.length, "0", "200", "说明长度应在200字符之内", true, true));
                })
                ;
        }

        /// <summary>
        /// Keys and values are both the enum member name, so the stored name is shown unchanged.
        /// There are seven entries. An enum member missing from this list shows as an empty string
        /// in the grid's type column.
        /// </summary>
        public static Dictionary<string, string> GetDisplayType()
        {
            var display = new Dictionary<string, string>();
            display.Add(LinkChannelDisplay.文字链接.ToString(), LinkChannelDisplay.文字链接.ToString());
            display.Add(LinkChannelDisplay.单图和标题.ToString(), LinkChannelDisplay.单图和标题.ToString());
            display.Add(LinkChannelDisplay.单图和标题描述.ToString(), LinkChannelDisplay.单图和标题描述.ToString());
            display.Add(LinkChannelDisplay.标题描述.ToString(), LinkChannelDisplay.标题描述.ToString());
            display.Add(LinkChannelDisplay.双图.ToString(), LinkChannelDisplay.双图.ToString());
            display.Add(LinkChannelDisplay.内容.ToString(), LinkChannelDisplay.内容.ToString());
            display.Add(LinkChannelDisplay.图片加内容.ToString(), LinkChannelDisplay.图片加内容.ToString());
            return display;
        }

        /// <summary>
        /// RemoveStart gets the shared "LinkChannel_" prefix, which every cache key in this class
        /// starts with, including the _GetChannelList_ and _GetDictionaryList_ entries. Callers
        /// therefore pass 0 when no single id applies.
        /// </summary>
        public static void RemoveCache(long Id)
        {
            CacheHelper.Remove(LinkChannelManager.Command + "_" + Id);
            CacheHelper.RemoveStart(LinkChannelManager.Command + "_");
        }

        #endregion 界面

        #region 增改删

        /// <summary>
        /// 插入一条
        /// </summary>
        public static ResultModel Insert(LinkChannel model)
        {
            var r = new ResultModel(Command);
            // A null model gets code 1000 and skips validation entirely.
            if (model == null)
            {
                r.Set(false, 1000, "获取信息失败！");
            }
            else
            {
                // Check replaces r completely. On failure its own code and message are returned as
                // they are.
                r = GetFormValidator("1").Check(model);
                if (r.success)
                {
                    r.Set(Command);
                    // Uniqueness is scoped to the web: the same Title under a different WebInfoId
                    // is allowed.
                    if (GetModelbyName(model.WebInfoId, model.Title) != null)
                    {
                        r.Set(false, 1001, "该分类名称已存在！");
                    }
                    else
                    {
                        // Add and Last time/IP are set to the same moment and address on creation.
                        model.AddTime = TimeHelper.Now;
                        model.AddIp = IPUrlHelper.GetIP();
                        model.LastTime = model.AddTime;
                        model.LastIp = model.AddIp;
                        // The services layer returns the new ID. Any value of 0 or below is
                        // treated as failure, code 1003.
                        model.ID = LinkChannelServices.Insert(model);
                        if (model.ID > 0)
                        {
                            // The cache is cleared so the cached dictionaries pick up the new
                            // channel.
                            RemoveCache(model.ID);
                            r.Set(true, 1002, "操作成功！", model);
                        }
                        else
                        {
                            r.Set(false, 1003, "操作失败！");
                        }
                    }
                }

            }
            return r;
        }
        /// <summary>
        /// 修改
        /// </summary>
        public static ResultModel Update(LinkChannel model)
        {
            var r = new ResultModel(Command);
            if (model == null)
            {
                r.Set(false, 2000, "获取信息失败！");
            }
            else
            {

                r = GetFormValidator("1").Check(model);

                if (r.success)
                {
                    r.Set(Command);
                    // The match is ignored when it is the record being edited. Saving a channel
                    // under its own title therefore passes, and only another row with that title
                    // fails with 2001.
                    var tmpModel = GetModelbyName(model.WebInfoId, model.Title);
                    if (tmpModel != null && tmpModel.ID != model.ID)
                    {
                        r.Set(false, 2001, "该分类名称已存在！");
                    }
                    else
                    {
                        // The stored row is reloaded and only the validator's items (Title,
                        // LinkChannelDisplay, Param, comment) are passed to SetChangeValue. Fields
                        // such as WebInfoId, Count and AddTime keep their stored values.
                        tmpModel = GetModelbyId(model.ID);
                        if (tmpModel == null)
                        {
                            r.Set(false, 2002, "未找到该信息！");
                        }
                        else
                        {
                            UI.SetChangeValue(tmpModel, model, GetFormValidator("1").GetFormValidatorItemArray());

                            // These stamps are set after the copy, so they always reflect this
                            // update.
                            tmpModel.LastTime = TimeHelper.Now;
                            tmpModel.LastIp = IPUrlHelper.GetIP();

                            if (LinkChannelServices.Update(tmpModel))
                            {
                                RemoveCache(tmpModel.ID);
                                r.Set(true, 2003, "操作成功！", tmpModel);
                            }
                            else
                            {
                                r.Set(false, 2004, "操作失败！");
                            }
                        }
                    }
                }

            }

            return r;
        }
        /// <summary>
        /// 删
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id)
        {
            var r = new ResultModel(Command);

            // A missing id reports success (code 3000, data 0), so deleting the same id twice is
            // not an error.
            var tmpModel = GetModelbyId(id);
            if (tmpModel == null)
            {
                r.Set(true, 3000, "操作成功！", 0);
            }
            else
            {
                if (LinkChannelServices.DeletebyId(id))
                {
                    RemoveCache(tmpModel.ID);
                    r.Set(true, 3002, "操作成功！");
                }
                else
                {
                    r.Set(false, 3003, "操作失败！");
                }
            }
            return r;
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <returns></returns>
        public static ResultModel DeleteList(long webId, IList<long> idlist)
        {
            var r = new ResultModel(Command);
            // A null or empty id list is rejected with code 4000 before any query.
            if (idlist == null || idlist.Count == 0)
            {
                r.Set(false, 4000, "请选择要删除的信息！");
            }
            else
            {
                // A count of 0 fetches every match. Only ids that belong to webId survive, and ids
                // under another web are dropped without notice. If none survive, the result has
                // success false and code 4001.
                var list = GetAllList(0, li => li.WebInfoId == webId && idlist.Contains(li.ID));
                if (list == null || list.Count == 0)
                {
                    r.Set(false, 4001, "操作成功！");
                }
                else
                {
                    // Only the ids of the rows actually found are deleted, not the raw input list.
                    if (LinkChannelServices.DeleteList(list.Select(li => li.ID).ToList()))
                    {
                        // Several rows may have changed, so 0 is passed and the prefix removal
                        // clears all cached channel entries.
                        RemoveCache(0);
                        r.Set(true, 4004, "操作成功！");
                    }
                    else
                    {
                        r.Set(false, 4005, "操作失败！");
                    }
                }
            }
            return r;
        }

        #endregion 增改删
        #region 查

        /// <summary>
        /// 根据Id查询
        /// </summary>
        public static LinkChannel GetModelbyId(long ID)
        {
            // Reads the store directly with no cache, so Update and DeletebyId always compare
            // against stored state.
            return LinkChannelServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder">排序字段</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<LinkChannel> GetAllList(
            int pageSize, int pageIndex, out long doCount,
            Expression<Func<LinkChannel, object>> linqOrder = null,
            bool isDesc = false,
            Expression<Func<LinkChannel, bool>> linqWhere = null)
        {
            // Paged query. doCount receives the total number of matches from the services layer.
            return LinkChannelServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder">排序字段，Key：字段；Value：是否倒序</param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<LinkChannel> GetAllList(
           int pageSize, int pageIndex, out long doCount,
           Dictionary<Expression<Func<LinkChannel, object>>, bool> linqOrder,
           Expression<Func<LinkChannel, bool>> linqWhere = null)
        {
            // Multi-field ordering: each dictionary key is a sort field and its bool value selects
            // descending order.
            return LinkChannelServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 获取列表顶条数可以是0，代表所有条数
        /// </summary>
        /// <param name="count"></param>
        /// <param name="linqOrder"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<LinkChannel> GetAllList(
            int count = 0,
            Expression<Func<LinkChannel, bool>> linqWhere = null,
            Expression<Func<LinkChannel, object>> linqOrder = null,
            bool isDesc = false)
        {
            // A count of 0 means all rows, per the summary above. Insert's duplicate check and
            // UpdateCount rely on this overload.
            return LinkChannelServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="linqOrder"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<LinkChannel> GetAllList(
            int count,
            Expression<Func<LinkChannel, bool>> linqWhere,
            Dictionary<Expression<Func<LinkChannel, object>>, bool> linqOrder)
        {
            // Same as the overload above, but with a dictionary of sort fields, each with its own
            // descending flag.
            return LinkChannelServices.GetAllList(count, linqWhere, linqOrder);
        }
        /// <summary>
        /// 数量
        /// </summary>
        public static long GetCount(Expression<Func<LinkChannel, bool>> linqWhere = null)
        {
            // Passing no predicate counts every row.
            return LinkChannelServices.GetCount(linqWhere);
        }
        /// <summary>
        /// name是否存在
        /// </summary>
        public static LinkChannel GetModelbyName(long webId, string title)
        {
            // At most one row is requested and the title must match exactly. A null result means
            // the title is free within that web.
            var m = GetAllList(1, model => model.WebInfoId == webId && model.Title == title);
            if (m != null && m.Count > 0)
            {
                return m[0];
            }
            return null;
        }
        /// <summary>
        /// 缓存走起
        /// </summary>
        public static LinkChannel GetModelbyCacheId(long id)
        {
            // Cache-aside read. Only non-null rows are stored, so an unknown id queries the store
            // on every call.
            var m = (LinkChannel)(CacheHelper.Get(Command + "_" + id));
            if (m == null)
            {
                m = GetModelbyId(id);
                if (m != null)
                {
                    CacheHelper.Set(Command + "_" + id, m);
                }
            }
            return m;
        }
        /// <summary>
        /// 更新数量
        /// </summary>
        /// <returns></returns>
        public static ResultModel UpdateCount(IList<long> idList = null)
        {
            var r = new ResultModel(Command);
            IList<LinkChannel> lcList;
            // ok starts true, so if no channels are found the method still reports success.
            var ok = true;
            // A non-empty idList recomputes only those channels. A null or empty list recomputes
            // all of them.
            if(idList!=null && idList.Count > 0)
            {
                lcList = GetAllList(0, li => idList.Contains(li.ID));
                if (lcList != null && lcList.Count > 0)
                {
                    foreach (var lcc in lcList)
                    {
                        // Each channel costs one LinkManager count query, so 50 channels mean 50
                        // count queries followed by a single batch Update.
                        lcc.Count = LinkManager.GetCount(m => m.LinkChannelId == lcc.ID);
                    }
                    ok = LinkChannelServices.Update(lcList);
                }
            }
            else
            {
                // No filter and count 0, so every channel is loaded for recounting.
                lcList = GetAllList();
                if (lcList != null && lcList.Count > 0)
                {
                    foreach (var lcc in lcList)
                    {
                        lcc.Count = LinkManager.GetCount(m => m.LinkChannelId == lcc.ID);
                    }
                    ok = LinkChannelServices.Update(lcList);
                }
            }
            // The cached channels carry the count, so they are cleared; a failed update is reported.
            RemoveCache(0);
            r.Set(ok, ok ? 1000 : 1001, ok ? "更新成功！" : "更新失败！");

            return r;
        }

        public static Dictionary<long, string> GetChannelList()
        {
            // Maps ID to Title, filled in ascending ID order under one shared cache key.
            var dic = (Dictionary<long, string>)CacheHelper.Get(Command + "_GetChannelList_");
            if(dic==null)
            {
                dic = new Dictionary<long, string>();
                var list = GetAllList(0, null, li => li.ID);
                // An empty result is not cached. Callers get an empty dictionary, and the store is
                // queried again on the next call.
                if(list!=null && list.Count > 0)
                {
                    foreach (var m in list)
                    {
                        dic.Add(m.ID, m.Title);
                    }
                    CacheHelper.Set(Command + "_GetChannelList_", dic);
                }
            }
            return dic;
        }
        public static Dictionary<string, string> GetDictionaryList(long webId)
        {
            
            // The cache key includes webId, so each web has its own cached dictionary. With webId
            // 0, the key ends in "_0" and the list spans all webs.
            var dic = (Dictionary<string, string>)CacheHelper.Get(Command + "_GetDictionaryList_"+webId);
            if (dic == null)
            {
                dic = new Dictionary<string, string>();
                // The web filter is ANDed onto the starting predicate only when webId is positive.
                // Zero or a negative id leaves the list unfiltered.
                var where= MyExtensions.True<LinkChannel>();
                if (webId > 0)
                {
                    where = where.And(m => m.WebInfoId == webId);
                }
                var list = GetAllList(0, where, li => li.ID);
                if (list != null && list.Count > 0)
                {
                    foreach (var m in list)
                    {
                        // Both the ID and the Title are stored as strings, giving the same
                        // string-to-string shape as GetDisplayType. As in GetChannelList, an empty
                        // list is returned but not cached.
                        dic.Add(m.ID.ToString()??"", m.Title);
                    }
                    CacheHelper.Set(Command + "_GetDictionaryList_" + webId, dic);
                }
            }
            return dic;
        }
        #endregion 查
    }
}
