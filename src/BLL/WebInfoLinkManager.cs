/*
 * Manages link records that belong to a web info id for an admin back end. It builds the
 * permission-aware list grid, validates and writes records, reorders them by SortTime, and serves
 * a cached list of shown links per channel. Inserts, updates, deletes and copies recompute the
 * affected channel counts through WebInfoLinkChannelManager, and every successful write clears the
 * cached lists for its web id with RemoveCache. Updates, deletes, copies, moves and status changes
 * read the stored rows together with the caller's web id, so an ID under another web id is treated
 * as not found or left out. The second partial block holds thin query wrappers over the generic
 * data service, which the rest of the class calls.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;

using System.Linq;
using System.Linq.Expressions;
using Lanravia.Models;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.MySystemData;

namespace Lanravia.BLL
{
    public partial class WebInfoLinkManager
    {
        /// <summary>
        /// One prefix serves as the base of the grid action names ("WebInfoLinkList",
        /// "WebInfoLinkEdit"), the menu names checked for permissions, the ResultModel tag and
        /// every cache key, so changing it changes all of them at once.
        /// </summary>
        static string Command = "WebInfoLink";

        #region 统一方法
        /// <summary>
        /// Columns are added in display order, so the two move buttons sit between the sort column
        /// and the update columns, and only for users with the Edit menu. Row and toolbar buttons
        /// are likewise added per menu permission, and with no logged-in user none are added.
        /// </summary>
        public static UIContextBase.FlexiGrid GetGrid(long webId)
        {
            // The channel dictionary is keyed by channel id as a string: the channel column looks
            // each row up with LinkChannelId.ToString(), and the same dictionary fills the channel
            // search select.
            var clist = GetChannelList();
            var slist = GetStatusDictionary();

            var grid = UIContextBase.SimpleGrid("Link_ApiManager", Command + "List").SetUsePager(true)
                    .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<WebInfoLink>(m => m.ID), false, Align: "left", Width: 50))
                    .AddGridColumn(new GridColumn("分类", "LinkChannelId", GridServiceFun.Creat<WebInfoLink>(m => clist.Lanravia_GetOrDefault(m.LinkChannelId.ToString())), false, Align: "center", Width: 100))
                    .AddGridColumn(new GridColumn("名称", "Title", GridServiceFun.Creat<WebInfoLink>(m => m.Title), false, Align: "left", Width: 200))
                    .AddGridColumn(new GridColumn("图片", "img", GridServiceFun.Creat<WebInfoLink>(m => LinkHelper.GetImage("followtips", string.IsNullOrWhiteSpace(m.Img) ? m.Image : m.Img, m.Image, 56, 16, "")), false, Align: "center", Width: 60))
                .AddGridColumn(new GridColumnSwitch("Link_ApiManager", "状态", "Status", GridServiceFun.Creat<WebInfoLink>(m => m.Status), Command + "Status", "", false))
                    .AddGridColumn(new GridColumn("链接", "url", GridServiceFun.Creat<WebInfoLink>(m => m.Url), false, Align: "center", Width: 120))
                    .AddGridColumn(new GridColumn("排序", "SortTime", GridServiceFun.Creat<WebInfoLink>(m => TimeHelper.FormatTime(m.SortTime)), false, Align: "center", Width: 120));

            var user = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (user != null && user.UserModel != null && AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
            {
                // Both move buttons post to the Move action; the row value is the constant false
                // for down and true for up, which becomes the move flag of MoveOrderBy.
                grid.AddGridColumnButton(new GridColumnButton("Link_ApiManager", GridColumnButtonType.Ajax, "下移", "Edit_moveDown", GridServiceFun.Creat<WebInfoLink>(m => false), "layui-btn-moveDown", Command + "Move", "", false, "center", 80));
                grid.AddGridColumnButton(new GridColumnButton("Link_ApiManager", GridColumnButtonType.Ajax, "上移", "Edit_moveUp", GridServiceFun.Creat<WebInfoLink>(m => true), "layui-btn-moveUp", Command + "Move", "", false, "center", 80));
            }

            grid.AddGridColumn(new GridColumn("更新时间", "LastTime", GridServiceFun.Creat<WebInfoLink>(m => TimeHelper.FormatTime(m.LastTime)), false, Align: "center", Width: 120))
                    .AddGridColumn(new GridColumn("更新IP", "LastIp", GridServiceFun.Creat<WebInfoLink>(m => m.LastIp), false, Align: "center", Width: 100));

            if (user != null && user.UserModel != null)
            {
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Edit").success)
                {
                    grid.AddGridColumnButton(new GridColumnButton("Link_Manager", GridColumnButtonType.Open, "修改", "Edit_ID", GridServiceFun.Creat<WebInfoLink>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60));
                }
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton("Link_Manager", GridButtonType.Open, "Add", "添加", Command + "Add", "add", " "));
                    // The copy button needs both the Add menu and the debug flag of the cached
                    // site configuration.
                    if (WebConfigManager.GetConfigByCache().isDeBug)
                    {
                        grid.AddGridButton(new GridButton("Link_ApiManager", GridButtonType.Ajax, "Post", "复制", Command + "Copy", "post", " "));
                    }
                }
                if (AdminHelper.CheckMenus(user.UserModel, Command + "Delete").success)
                {
                    grid.AddGridButton(new GridButton("Link_ApiManager", GridButtonType.Ajax, "Delete", "删除", Command + "Delete", "delete", " "));
                }
            }

            grid.AddGridSearch(new GridSearch(DoNetControl.Select, false, "LinkChannelId", "请选择分类", "", 0, clist, ""))
                .AddGridSearch(new GridSearch(DoNetControl.TextBox, true, "Title", "标题", "", 100, "", ""));
            return grid;
        }


        /// <summary>
        /// The validator is built from the channel's configuration and group name, so Insert and
        /// Update validate against the channel named on the submitted model.
        /// </summary>
        public static UIContextBase.FormValidator GetFormValidator(long linkChannelId, string groupName = "1")
        {

            return WebInfoLinkConfigManager.GetCreatFormValidator(linkChannelId, groupName);
        }

        public static Dictionary<string, string> GetStatusDictionary()
        {
            // The keys come from bool.ToString(), that is "False" and "True", so lookups must use
            // that casing.
            return new Dictionary<string, string>() { { false.ToString(), "不显示" }, { true.ToString(), "显示" } };
        }

        public static Dictionary<string, string> GetChannelList()
        {
            return WebInfoLinkChannelManager.GetDictionaryList();
        }

        /// <summary>
        /// Cache keys are built as "WebInfoLink_{webId}_…", so a positive web id clears only its
        /// own entries; the trailing underscore keeps web id 1 from also clearing "WebInfoLink_12_"
        /// keys. Zero or a negative id clears every entry of this class.
        /// </summary>
        public static void RemoveCache(long webId)
        {
            if (webId > 0)
            {
                CacheHelper.RemoveStart(Command + "_" + webId + "_");
            }
            else
            {
                CacheHelper.RemoveStart(Command + "_");
            }
        }


        /// <summary>
        /// Add and last time and IP are stamped with the same values. Any ID above zero from the
        /// service counts as success, and the returned result carries the model with its new ID.
        /// </summary>
        public static ResultModel Insert(WebInfoLink model)
        {
            var rs = new ResultModel(Command);

            if (model == null)
            {
                rs.Set(false, 1000, "获取信息失败！");
                return rs;
            }
            // The validator's result replaces rs, so a failure returns the validator's own code
            // and message; on success rs.Set(Command) re-tags it for the later Set calls.
            rs = GetFormValidator(model.LinkChannelId, "1").Check(model);
            if (!rs.success) return rs;
            rs.Set(Command);

            model.AddTime = TimeHelper.Now;
            model.AddIp = IPUrlHelper.GetIP();
            model.LastTime = model.AddTime;
            model.LastIp = model.AddIp;

            model.ID = WebInfoLinkServices.Insert(model);
            if (model.ID > 0)
            {
                WebInfoLinkChannelManager.UpdateCount(new List<long>() { model.LinkChannelId });
                //关闭缓存                
                RemoveCache(model.WebInfoId);
                rs.Set(true, 1002, "操作成功！", model);
            }
            else
            {
                rs.Set(false, 1003, "操作失败！");
            }

            return rs;
        }

        public static ResultModel Update(WebInfoLink model)
        {
            var rs = new ResultModel(Command);

            if (model == null)
            {
                rs.Set(false, 2000, "获取信息失败！");
                return rs;
            }
            rs = GetFormValidator(model.LinkChannelId, "1").Check(model);
            if (!rs.success) return rs;
            rs.Set(Command);

            // A stored row whose WebInfoId differs from the submitted one is reported as not found
            // (2002), so Update never writes across web ids.
            var m = GetModelbyId(model.ID);
            if (m == null || m.WebInfoId != model.WebInfoId)
            {
                rs.Set(false, 2002, "未找到该信息！");
                return rs;
            }
            // The old channel id is kept before copying, because when the channel changes both the
            // old and the new channel need their counts recomputed.
            var linkChannelId = m.LinkChannelId;
            // The stored row is what gets saved; the changes are copied onto it using the item
            // array of the submitted channel's validator.
            m.SetChangeValue(model, GetFormValidator(model.LinkChannelId, "1").GetFormValidatorItemArray());
            m.LastTime = TimeHelper.Now;
            m.LastIp = IPUrlHelper.GetIP();
            if (WebInfoLinkServices.Update(m))
            {
                WebInfoLinkChannelManager.UpdateCount(new List<long>() { linkChannelId, m.LinkChannelId });
                //关闭缓存                
                RemoveCache(model.WebInfoId);
                rs.Set(true, 2003, "操作成功！", m);
            }
            else
            {
                rs.Set(false, 2004, "操作失败！");
            }
            return rs;
        }

        /// <summary>
        /// A missing record, or one under another web id, is reported as success (code 3000, data
        /// 0), so deleting an ID that is already gone does not fail.
        /// </summary>
        public static ResultModel DeletebyId(long webId, long id)
        {
            var rs = new ResultModel(Command);

            var m = GetModelbyId(id);

            if (m == null || m.WebInfoId != webId)
            {
                rs.Set(true, 3000, "操作成功！", 0);
                return rs;
            }
            if (WebInfoLinkServices.DeletebyId(id))
            {
                WebInfoLinkChannelManager.UpdateCount(new List<long>() { m.LinkChannelId });
                //关闭缓存                
                RemoveCache(webId);
                rs.Set(true, 3002, "操作成功！");
            }
            else
            {
                rs.Set(false, 3003, "操作失败！");

            }
            return rs;
        }

        public static ResultModel DeleteList(long webId, IList<long> idlist)
        {
            var rs = new ResultModel(Command);

            if (idlist == null || idlist.Count == 0)
            {
                rs.Set(false, 4000, "请选择要删除的信息！");
                return rs;
            }

            // Only IDs that exist under this web id are kept; any others in idlist are dropped
            // without an error, and only the matched rows are deleted and counted.
            var rslist = GetAllList(0, li => li.WebInfoId == webId && idlist.Contains(li.ID));
            if (rslist == null || rslist.Count == 0)
            {
                // When nothing matches, a failure result with code 4001 is returned.
                rs.Set(false, 4001, "操作成功！");
                return rs;
            }

            var ids = new List<long>();
            foreach (var m in rslist)
            {
                ids.Add(m.ID);
            }
            if (WebInfoLinkServices.DeleteList(ids))
            {
                // One channel id is passed per deleted row, so a channel appears once for each row
                // deleted from it.
                WebInfoLinkChannelManager.UpdateCount(rslist?.Select(m => m.LinkChannelId)?.ToList());
                //关闭缓存                
                RemoveCache(webId);
                rs.Set(true, 4004, "操作成功！");
            }
            else
            {
                rs.Set(false, 4005, "操作失败！");

            }
            return rs;
        }

        /// <summary>
        /// IDs outside this web id are skipped as in DeleteList; each matched row is copied into a
        /// new WebInfoLink with CopyToModel, and the copies are inserted together.
        /// </summary>
        public static ResultModel CopyList(long webId, IList<long> idlist)
        {
            var rs = new ResultModel(Command);

            if (idlist == null || idlist.Count == 0)
            {
                rs.Set(false, 5000, "请选择要复制的信息！");
                return rs;
            }

            var rslist = GetAllList(0, li => li.WebInfoId == webId && idlist.Contains(li.ID));
            if (rslist == null || rslist.Count == 0)
            {
                rs.Set(false, 5002, "请选择要复制的信息！");
                return rs;
            }

            var addlist = new List<WebInfoLink>();
            foreach (var model in rslist)
            {
                addlist.Add(model.CopyToModel(new WebInfoLink()));
            }
            if (WebInfoLinkServices.InsertList(addlist))
            {
                WebInfoLinkChannelManager.UpdateCount(addlist.Select(m => m.LinkChannelId).ToList());
                //关闭缓存                
                RemoveCache(webId);
                rs.Set(true, 5003, "操作成功！");
            }
            else
            {
                rs.Set(false, 5004, "操作失败！");

            }
            return rs;
        }
        #endregion

        #region ORDER

        /// <summary>
        /// Swaps the record with its nearest neighbour in SortTime. move true (the up button) looks
        /// at rows whose SortTime is at least its own, and false at rows at most its own. The
        /// optional exp narrows the candidates and is always joined with the web id, and only the
        /// first row of the ordered query is taken as the neighbour.
        /// </summary>
        public static ResultModel MoveOrderBy(long Id, long webId, bool move, Expression<Func<WebInfoLink, bool>> exp)
        {


            var rs = new ResultModel(Command);

            var m = GetModelbyId(Id, webId);
            if (m == null)
            {
                rs.Set(false, 6000, "获取信息失败！");
                return rs;
            }

            // A null filter is replaced by an always-true expression so that And can be applied to
            // it.
            exp = exp == null ? MyExtensions.True<WebInfoLink>() : exp;
            exp = exp.And(li => li.WebInfoId == webId);
            var sortTime = m.SortTime;
            IList<WebInfoLink> list = null;
            if (move)
            {
                // ID != Id leaves out the record itself, while >= keeps rows tied with it so that
                // a tie can still be broken.
                exp = exp.And(li => li.SortTime >= sortTime && li.ID != Id);
                list = GetAllList(1, exp, new Dictionary<Expression<Func<WebInfoLink, object>>, bool>(){
                        {li=>li.SortTime,false},
                        {li=>li.ID,false}
                    });
            }
            else
            { 
                exp = exp.And(li => li.SortTime <= sortTime && li.ID != Id);
                list = GetAllList(1, exp, new Dictionary<Expression<Func<WebInfoLink, object>>, bool>(){
                        {li=>li.SortTime,true},
                        {li=>li.ID,true}
                    });
            }

            if (list != null && list.Count > 0)
            {

                // Example: a record at 10:00:00 with a neighbour at 10:00:05 gets 10:00:05 and the
                // neighbour gets 10:00:00. If the neighbour is also at 10:00:00, the record is
                // moved to 10:00:01, or 09:59:59 when moving down, and the neighbour is saved
                // unchanged.
                if (m.SortTime == list[0].SortTime)
                {
                    m.SortTime = m.SortTime.AddSeconds(move ? 1 : -1);
                }
                else
                {
                    m.SortTime = list[0].SortTime;
                    list[0].SortTime = sortTime;
                }

                if (WebInfoLinkServices.UpdateList(new List<WebInfoLink>() { m, list[0] }))
                {
                    RemoveCache(webId);
                    rs.Set(true, 6001, "操作成功！");
                }
                else
                {
                    rs.Set(false, 6002, "操作失败！");
                }
            }
            else
            {
                // With no neighbour, success is returned without writing anything or clearing the
                // cache.
                rs.Set(true, 6001, "操作成功！");
            }
            return rs;
        }

        /// <summary>
        /// Gives the selected records SortTime values one second apart, keeping the order returned
        /// by the query.
        /// </summary>
        public static ResultModel ResetOrder(long webId, IList<long> idlist)
        {
            var rs = new ResultModel(Command);

            if (idlist == null || idlist.Count == 0)
            {
                rs.Set(false, 7000, "请选择要重置排序的信息！");
                return rs;
            }

            // The whole request is rejected (7001) if any chosen ID belongs to another web id,
            // before anything is written.
            var rslist = GetAllList(0, li => idlist.Contains(li.ID) && li.WebInfoId != webId);
            if (rslist != null && rslist.Count > 0)
            {
                rs.Set(false, 7001, "部分信息已更改分类，请刷新后再试！");
                return rs;
            }

            rslist = GetAllList(0, li => idlist.Contains(li.ID) && li.WebInfoId == webId, new Dictionary<Expression<Func<WebInfoLink, object>>, bool>()
            {
                {m=>m.SortTime,false},
                {m=>m.ID,false}
            });
            if (rslist == null || rslist.Count == 0)
            {
                rs.Set(false, 7000, "请选择要重置排序的信息！");
                return rs;
            }

            var st = TimeHelper.Now;
            // Walks from the last row backwards: the last row gets the current time and each
            // earlier row one second less. With three rows at 12:00:00 this gives
            // rslist[2]=12:00:00, rslist[1]=11:59:59 and rslist[0]=11:59:58.
            for (var i = rslist.Count; i > 0; i--)
            {
                rslist[i - 1].SortTime = st;
                st = st.AddSeconds(-1);
            }

            if (WebInfoLinkServices.UpdateList(rslist))
            {
                //关闭缓存                
                RemoveCache(webId);
                rs.Set(true, 7002, "操作成功！");
            }
            else
            {
                rs.Set(false, 7003, "操作失败！");

            }
            return rs;
        }

        /// <summary>
        /// Sets only the Status flag of a record found under this web id and shares the codes
        /// 6000–6002 with MoveOrderBy. The cache is cleared, but channel counts are not recomputed
        /// here.
        /// </summary>
        public static ResultModel Status(long Id, long webId, bool status)
        {
            var rs = new ResultModel(Command);

            var m = GetModelbyId(Id, webId);
            if (m == null)
            {
                rs.Set(false, 6000, "获取信息失败！");
                return rs;
            }

            m.Status = status;
            if (WebInfoLinkServices.Update(m))
            {
                //关闭缓存                
                RemoveCache(webId);
                rs.Set(true, 6001, "操作成功！");
            }
            else
            {
                rs.Set(false, 6002, "操作失败！");

            }
            return rs;
        }
        #endregion

        #region 获取信息
        /// <summary>
        /// An unscoped lookup by ID; Update and DeletebyId compare WebInfoId themselves after
        /// calling it.
        /// </summary>
        public static WebInfoLink GetModelbyId(long ID)
        {
            return WebInfoLinkServices.GetModelbyId(ID);
        }

        /// <summary>
        /// Asks for one row matching both ID and web id and returns null when there is none.
        /// </summary>
        public static WebInfoLink GetModelbyId(long ID, long webId)
        {
            var list = GetAllList(1, m => m.ID == ID && m.WebInfoId == webId);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// Cached per web id and channel under a key that starts with the prefix RemoveCache
        /// clears, holding only rows with Status true. The list stays cached until a successful
        /// write in this class clears it.
        /// </summary>
        public static IList<WebInfoLink> GetListbyChannelId(long webId, long lid)
        {
            return CacheHelper.GetOrSet(
                $"{Command}_{webId}_{lid}_GetListbyChannelId",
                () =>
            {
                var exp = MyExtensions.True<WebInfoLink>();
                exp = exp.And(m => m.WebInfoId == webId && m.LinkChannelId == lid);
                exp = exp.And(model => model.Status == true);

                var orderExp = new Dictionary<Expression<Func<WebInfoLink, object>>, bool>();
                orderExp.Add(model => model.SortTime, true);
                orderExp.Add(model => model.ID, true);
                return GetAllList(0, exp, orderExp);
            });
        }

        /// <summary>
        /// Returns the first row of the cached ordered list, or null when the list is null or
        /// empty.
        /// </summary>
        public static WebInfoLink GetModelbyChannelId(long webId, long lid)
        {
            var list = GetListbyChannelId(webId, lid);
            return list?.FirstOrDefault();
        }

        #endregion
    }

    public partial class WebInfoLinkManager
    {

        #region  公共方法

        /// <summary>
        /// A paged query; all arguments go unchanged to the generic data service, which also fills
        /// doCount.
        /// </summary>
        public static IList<WebInfoLink> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<WebInfoLink, object>> linqOrder = null, bool isDesc = false, Expression<Func<WebInfoLink, bool>> linqWhere = null)
        {

            return MySystemDataServiceBase<WebInfoLink>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        /// Like the paged query above, but it takes several ordering keys, each paired with a bool
        /// flag, applied in dictionary order.
        /// </summary>
        public static IList<WebInfoLink> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<WebInfoLink, object>>, bool> linqOrder, Expression<Func<WebInfoLink, bool>> linqWhere = null)
        {

            return MySystemDataServiceBase<WebInfoLink>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }


        /// <summary>
        /// An unpaged query limited by count; the methods above pass 0 or 1 here.
        /// </summary>
        public static IList<WebInfoLink> GetAllList(int count = 0, Expression<Func<WebInfoLink, bool>> linqWhere = null, Expression<Func<WebInfoLink, object>> linqOrder = null, bool isDesc = false)
        {

            return MySystemDataServiceBase<WebInfoLink>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        public static IList<WebInfoLink> GetAllList(int count, Expression<Func<WebInfoLink, bool>> linqWhere, Dictionary<Expression<Func<WebInfoLink, object>>, bool> linqOrder)
        {

            return MySystemDataServiceBase<WebInfoLink>.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// Returns the number of rows matching the filter, as reported by the data service.
        /// </summary>
        public static long GetCount(Expression<Func<WebInfoLink, bool>> linqWhere = null)
        {

            return MySystemDataServiceBase<WebInfoLink>.GetCount(linqWhere);
        }
        #endregion
    }
}
