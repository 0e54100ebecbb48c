/*
 * Admin-side logic for link channels: it builds the management grid and the shared add/edit form,
 * validates and writes channel records through WebInfoLinkChannelServices, and recounts each
 * channel's links from WebInfoLinkManager. Insert and Update both run the group "1" form validator
 * first, then a title-uniqueness check through GetModelbyName, and only then touch the database.
 * Each successful write calls RemoveCache, which drops every cache entry whose key starts with
 * "WebInfoLinkChannel_", so the ID-to-title dictionary cached by GetDictionaryList is rebuilt on
 * its next read. Results come back as ResultModel with numeric codes per operation: insert
 * 1000–1003, update 2000–2004, single delete 3000–3003 and list delete 4000–4005.
 */
using Lanravia.DAL;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia.BLL
{
    /// <summary>
    /// All members are static, and the only field is the Command prefix, so any data shared between
    /// calls lives in the cache.
    /// </summary>
    public class WebInfoLinkChannelManager
    {
        #region --构造信息变量--        
        /// <summary>
        /// Prefix shared by the grid action, permission menu keys, action URLs and cache keys; e.g.
        /// the edit permission is checked as "WebInfoLinkChannelEdit" and cache entries start with
        /// "WebInfoLinkChannel_".
        /// </summary>
        private static string Command = "WebInfoLinkChannel";
        #endregion

        #region --获取列表--
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns>信息列表</returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            //判断表是否为空，为空则添加数据
            WebInfoManager.GetWebInfoList();

            // Each column reads its value from a WebInfoLinkChannel through a selector lambda;
            // LastTime goes through TimeHelper.FormatTime instead of being shown raw.
            UIContextBase.FlexiGrid context = UIContextBase.SimpleGrid("Link_ApiManager", Command + "List")
                .SetUsePager(true)
                //设置显示的栏目
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<WebInfoLinkChannel>(m => m.ID), false, "left", 50))
                .AddGridColumn(new GridColumn("名称", "Title", GridServiceFun.Creat<WebInfoLinkChannel>(m => m.Title), false, "left", 200))
                .AddGridColumn(new GridColumn("数量", "count", GridServiceFun.Creat<WebInfoLinkChannel>(m => m.Count), false, "center", 80))
                .AddGridColumn(new GridColumn("更新时间", "lastTime", GridServiceFun.Creat<WebInfoLinkChannel>(m => TimeHelper.FormatTime(m.LastTime)), false, "center", 120))
                .AddGridColumn(new GridColumn("更新IP", "lastIp", GridServiceFun.Creat<WebInfoLinkChannel>(m => m.LastIp), false, "center", 100));

                //获取管理员
            AuthorizeIdentity<PermissionsAdmin> Ai = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();

            //添加列表按钮
            if (Ai != null && Ai.UserModel != null)
            {
                //修改信息按钮
                if (AdminHelper.CheckMenus(Ai.UserModel, Command + "Edit").success)//修改按钮权限使用
                {
                    // Row-level edit button: its URL carries an {id} placeholder, given together
                    // with the row's ID selector.
                    context.AddGridColumnButton(new GridColumnButton("Link_Manager",
                        Enum.GridColumnButtonType.showModalDialog, "修改", "Edit_ID",
                        GridServiceFun.Creat<WebInfoLinkChannel>(m => m.ID), "edit",
                        Command + "Edit?id={id}"));
                }
                
                //添加信息按钮
                if (AdminHelper.CheckMenus(Ai.UserModel, Command + "Add").success)//添加按钮权限使用
                {
                    // Each toolbar button is added only when the signed-in admin holds the
                    // matching menu permission; with no signed-in admin, none of the three buttons
                    // is added.
                    context.AddGridButton(new GridButton("Link_Manager", Enum.GridButtonType.JsDialogModOpt_input, "Add", "添加", Command + "Add", "add", " "));
                }
                //删除信息按钮
                if (AdminHelper.CheckMenus(Ai.UserModel, Command + "Delete").success)//删除按钮权限使用
                {
                    context.AddGridButton(new GridButton("Link_ApiManager", Enum.GridButtonType.ajaxDialog, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            //搜索条件
            context.AddGridSearch(new GridSearch(Enum.DoNetControl.textBox, false, "Title", "标题", "", 100))
            //end
                ;
            // The returned grid always has its columns and the Title search box; only the buttons
            // depend on permissions.
            return context;
        }

        #endregion

        #region --获取表单--
        /// <summary>
        /// 获取表单
        /// </summary>
        /// <param name="groupName">分组名</param>
        /// <returns>表单实例</returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName = "1")
        {//添加和修改通用表单
            // Insert and Update both validate with this form under group "1", and Update also
            // passes its item list to SetChangeValue, so adding an item here affects both
            // validation and the edit copy.
            return UIContextBase.SimpleFormValidator("基本信息", Command + "GetFormValidator")
                .SetGroup(groupName)
                .AddFormValidatorItem(op =>
                {
                    // Title must be 1 to 50 characters long; the length bounds are passed as
                    // strings.
                    op.Creat("标题", "Title", Enum.DoNetControl.textBox)
                        .SetDefaultValue("")
                        .SetOnShow("请输入标题", "请输入标题", "请输入标题", null)
                        .SetInputValidator(new InputValidator(
                            Enum.FormValidType.clength,
                            "1",//最小值
                            "50",//最大值
                            "标题请输入50字符以内",
                            true,//是否必须
                            true,//匹配失败后是否生成表单项
                            "",//获得焦点时的提示信息
                            "",//失去焦点后验证通过的提示信息
                            "")
                        );
                })
                .AddFormValidatorItem(op =>
                {
                    // With a minimum length of 0, an empty description still meets the length
                    // rule; at most 200 characters are allowed.
                    op.Creat("说明", "comment", Enum.DoNetControl.textareaBasic)
                        .SetDefaultValue("")
                        .SetOnShow("请输入说明", "请输入说明", "")
                        .SetInputValidator(new InputValidator(
                            Enum.FormValidType.clength,
                            "0",//最小值
                            "200",//最大值
                            "说明长度应在200字符之内",
                            true,//是否必须
                            true,//匹配失败后是否生成表单项
                            "",//获得焦点时的提示信息
                            "",//失去焦点后验证通过的提示信息
                            "")
                        );
                })
                ;
        }
        #endregion

        #region --更新缓存--
        /// <summary>
        /// 更新缓存
        /// </summary>
        /// <param name="Id"></param>
        public static void RemoveCache(long Id)
        {
            // Removal goes by key prefix, not by record, so one change clears every cached channel
            // entry, including "WebInfoLinkChannel_GetDictionaryList_".
            CacheHelper.RemoveStart(Command+"_");
        }
        #endregion

        #region --insert 插入--
        /// <summary>
        /// insert 插入
        /// </summary>
        /// <param name="model">实体</param>
        /// <returns>实体</returns>
        public static ResultModel Insert(WebInfoLinkChannel model)
        {
            // Starts as a failure with code 0, so each early return below sets its own explicit
            // code.
            ResultModel result = new ResultModel(Command, 0, false);
            if (model == null)
            {
                result.Set(false, 1000, "获取信息失败！", null);
                return result;
            }

            //表单验证
            result = GetFormValidator("1")//1为验证组名
                .Check(model);
            // Validation replaces the result object, so on failure the validator's own code and
            // message are returned unchanged.
            if (result.success == false)
            {
                return result;
            }

            result.Set(Command);
            // Titles must be unique: an exact match on any existing channel rejects the insert
            // with code 1001.
            if (GetModelbyName(model.Title) != null)
            {
                result.Set(false, 1001, "该分类名称已存在！", null);
                return result;
            }
            // The creation and last-change stamps start equal, so a new channel shows its add time
            // and IP in the grid's update columns.
            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();
            model.LastTime = model.AddTime;
            model.LastIp = model.AddIp;
            //数据库操作
            model.ID = WebInfoLinkChannelServices.Insert(model);
            // The DAL returns the new key; a value of 0 or below counts as a failed insert, and
            // the cache is then left untouched.
            if (model.ID > 0)
            {
                RemoveCache(model.ID);
                result.Set(true, 1002, "操作成功！", model);
            }
            else
            {
                result.Set(false, 1003, "操作失败！", null);
            }
            return result;
        }
        #endregion

        #region --update 修改--
        /// <summary>
        /// update 修改
        /// </summary>
        /// <param name="model">实体</param>
        /// <returns>实体</returns>
        public static ResultModel Update(WebInfoLinkChannel model)
        {
            ResultModel result = new ResultModel(Command, 0, false);
            if (model == null)
            {
                result.Set(false, 2000, "获取信息失败！", null);
                return result;
            }

            //表单验证
            result = GetFormValidator("1")//1为验证组名
                .Check(model);
            if (result.success == false)
            {
                return result;
            }

            result.Set(Command);
            // Another channel must not own the title, but the edited record may keep its own; e.g.
            // saving ID 5 as "A" passes when "A" belongs to ID 5 and fails with 2001 when it
            // belongs to ID 7.
            WebInfoLinkChannel q = GetModelbyName(model.Title);
            if (q != null && q.ID != model.ID)
            {
                result.Set(false, 2001, "该分类名称已存在！", null);
                return result;
            }

            // The stored record, not the incoming model, is what gets written, so incoming values
            // reach the database only through SetChangeValue below.
            q = GetModelbyId(model.ID);
            if (q == null)
            {
                result.Set(false, 2002, "未找到该信息！", null);
                return result;
            }
            
            UI.SetChangeValue(q, model, GetFormValidator("1").GetFormValidatorItemArray());//获取表单变更后的值
            // Only the last-change stamps are refreshed; AddTime and AddIp stay as stored.
            q.LastTime = TimeHelper.Now;
            q.LastIp = IPUrlHelper.GetIP();
            //数据库操作
            if (WebInfoLinkChannelServices.Update(q))
            {
                RemoveCache(q.ID);
                result.Set(true, 2003, "操作成功！", q);
            }
            else
            {
                result.Set(false, 2004, "操作失败！", null);
            }
            return result;
        }
        #endregion
        
        #region --delete 删除--
        /// <summary>
        /// delete 删除
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>是否成功</returns>
        public static ResultModel DeletebyId(long id)
        {
            ResultModel result = new ResultModel(Command, 0, false);
            WebInfoLinkChannel model = GetModelbyId(id);
            // Deleting a missing ID is reported as success (code 3000) without calling the DAL, so
            // repeating a delete does not fail.
            if (model == null)
            {
                result.Set(true, 3000, "操作成功！", 0);
            }
            else if (WebInfoLinkChannelServices.DeletebyId(id))
            {
                // The cache is cleared only when a row was actually removed.
                RemoveCache(model.ID);
                result.Set(true, 3002, "操作成功！", null);
            }
            else
            {
                result.Set(false, 3003, "操作失败！");
            }
            return result;
        }

        #endregion

        #region --deleteAll 删除--
        /// <summary>
        /// deleteAll 删除
        /// </summary>
        /// <param name="idlist">ID列表</param>
        /// <returns>成功返回0</returns>
        public static ResultModel DeleteList(IList<long> idlist)
        {
            ResultModel result = new ResultModel(Command, 0, false);
            // A null or empty selection is rejected before any query runs.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 4000, "请选择要删除的信息！", null);
                return result;
            }

            // This lookup only decides whether any requested ID exists; the full idlist, including
            // IDs that were not found, is then handed to the DAL.
            IList<WebInfoLinkChannel> vl= GetAllList(0, li => idlist.Contains(li.ID));//通过 idlist.Contains(li.ID) 判断ID是否在idList里面
            if (vl == null || vl.Count == 0)//没有要删除的
            {
                // When none of the IDs exist, code 4001 is returned and nothing is deleted.
                result.Set(false, 4001, "操作成功！", null);
            }
            else if (WebInfoLinkChannelServices.DeleteList(idlist))
            {
                // RemoveCache clears by prefix, so the 0 passed here clears the same entries a
                // specific ID would.
                RemoveCache(0);
                result.Set(true, 4004, "操作成功！", null);
            }
            else
            {
                result.Set(false, 4005, "操作失败！");
            }
            return result;
        }

        #endregion

        #region --get 获取信息--
        /// <summary>
        /// get 获取信息
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>信息</returns>
        public static WebInfoLinkChannel GetModelbyId(long ID)
        {
            return WebInfoLinkChannelServices.GetModelbyId(ID);
        }
        #endregion

        #region --getlist 获取列表--
        //数据列表
        /// <summary>
        /// getlist 获取列表
        /// </summary>
        /// <param name="pageSize">每页显示数量</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="doCount">总条数</param>
        /// <param name="linqOrder">排序方式</param>
        /// <param name="isDesc">是否倒序</param>
        /// <param name="linqWhere">筛选条件</param>
        /// <returns>列表</returns>
        public static IList<WebInfoLinkChannel> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, bool>> linqWhere = null)
        {
            return WebInfoLinkChannelServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// getlist 获取列表
        /// </summary>
        /// <param name="pageSize">每页显示数量</param>
        /// <param name="pageIndex">当前页</param>
        /// <param name="doCount">总条数</param>
        /// <param name="linqWhere">筛选条件</param>
        /// <param name="linqOrder">排序方式</param>
        /// <returns>列表</returns>
        public static IList<WebInfoLinkChannel> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, object>>, bool> linqOrder, System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, bool>> linqWhere = null)
        {
            // The overloads differ only in how ordering is given: a single expression with isDesc,
            // or a dictionary mapping each order expression to a bool, the counterpart of isDesc,
            // for sorting on several keys.
            return WebInfoLinkChannelServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// getlist 获取列表
        /// </summary>
        /// <param name="count">数量</param>
        /// <param name="linqWhere">筛选条件</param>
        /// <param name="linqOrder">排序</param>
        /// <param name="isDesc">是否倒序</param>
        /// <returns>列表</returns>
        public static IList<WebInfoLinkChannel> GetAllList(int count = 0, System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, bool>> linqWhere = null, System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, object>> linqOrder = null, bool isDesc = false)
        {//直接返回所有数据列表
            return WebInfoLinkChannelServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        /// getlist 获取列表
        /// </summary>
        /// <param name="count">数量</param>
        /// <param name="linqWhere">筛选条件</param>
        /// <param name="linqOrder">排序</param>
        /// <returns>列表</returns>
        public static IList<WebInfoLinkChannel> GetAllList(int count, System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, object>>, bool> linqOrder)
        {//直接返回所有数据列表
            return WebInfoLinkChannelServices.GetAllList(count, linqWhere, linqOrder);
        }
        #endregion

        #region --get--
        /// <summary>
        /// get
        /// </summary>
        /// <param name="linqWhere">筛选条件</param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, bool>> linqWhere = null)//取总数
        {//获取总数
            return WebInfoLinkChannelServices.GetCount(linqWhere);
        }
        #endregion

        #region --获取对应的item--
        /// <summary>
        /// 根据标题获取实体
        /// </summary>
        /// <param name="title">title</param>
        /// <returns>实体</returns>
        public static WebInfoLinkChannel GetModelbyName(string title)
        {
            // Fetches at most one row whose Title equals the argument exactly; Insert and Update
            // rely on this for their uniqueness checks, and null means the title is free.
            IList<WebInfoLinkChannel> ls = GetAllList(1, model => model.Title == title);
            if (ls != null && ls.Count > 0)
                return ls[0];
            else
            {
                return null;
            }
        }
        #endregion

        #region --更新数量--

        /// <summary>
        /// 更新数量
        /// </summary>
        /// <param name="idList">频道ID列表</param>
        /// <returns>是否成功</returns>
        public static ResultModel UpdateCount(IList<long> idList = null)
        {
            ResultModel result = new ResultModel(Command, 0, false);
            bool ok = true;
            // A non-empty idList recounts only those channels; a null or empty list recounts every
            // channel.
            if (idList != null && idList.Count > 0)
            {
                IList<WebInfoLinkChannel> ls = GetAllList(0, m => idList.Contains(m.ID));
                if (ls != null && ls.Count > 0)
                {
                    foreach (WebInfoLinkChannel lcc in ls)
                    {
                        // Count becomes the number of WebInfoLink rows whose LinkChannelId equals
                        // this channel's ID, one count query per channel; e.g. a channel with 3
                        // links stores 3.
                        lcc.Count = WebInfoLinkManager.GetCount(m => m.LinkChannelId == lcc.ID);
                    }
                    // All recounted channels go to the DAL in one batch update, and its bool
                    // becomes the result.
                    ok = WebInfoLinkChannelServices.Update(ls);
                }
            }
            else
            {
                IList<WebInfoLinkChannel> ls = GetAllList();
                if (ls != null && ls.Count > 0)
                {
                    foreach (WebInfoLinkChannel lcc in ls)
                    {
                        lcc.Count = WebInfoLinkManager.GetCount(m => m.LinkChannelId == lcc.ID);
                    }
                    ok = WebInfoLinkChannelServices.Update(ls);
                }
            }
            // Reports success when no category was found, and failure when the update fails.
            result.Set(ok, ok ? 1000 : 1001, ok ? "更新成功！" : "更新失败！", null);
            return result;
        }

        #endregion

        #region --GetDictionaryList--

        /// <summary>
        /// GetDictionaryList
        /// </summary>
        /// <returns>ID与名称的字典</returns>
        public static Dictionary<string, string> GetDictionaryList()
        {
            // Built once and then served from the cache under
            // "WebInfoLinkChannel_GetDictionaryList_", which RemoveCache's prefix covers, so any
            // channel insert, update or delete forces a rebuild.
            return CacheHelper.GetOrSet(Command + "_GetDictionaryList_", () =>
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                System.Linq.Expressions.Expression<Func<WebInfoLinkChannel, bool>> linqWhere = MyExtensions.True<WebInfoLinkChannel>();
                // Channels are loaded ordered by ID, ascending because isDesc defaults to false,
                // and keyed by the ID as a string, e.g. {"1": title of channel 1}.
                IList<WebInfoLinkChannel> ls = GetAllList(0, linqWhere, m => m.ID);
                if (ls != null && ls.Count > 0)
                {
                    foreach (WebInfoLinkChannel item in ls)
                    {
                        dic.Add(item.ID.ToString(), item.Title);
                    }
                }
                return dic;
            });
        }

        #endregion
    }
}
