/*
 * Builds the admin grid and the edit form for link records and runs site-scoped insert, update,
 * delete and copy operations on them. Each write checks the record against the same FormValidator
 * that draws the form for its channel. It then stamps the time and IP where needed and calls
 * LinkServices. After that it recounts the affected channels through
 * LinkChannelManager.UpdateCount and calls RemoveCache. Reads go through
 * MySystemDataServiceBase<Link>, and GetListbyChannelId caches visible links under keys starting
 * with "Link_", so every successful write clears that prefix. Site ownership is checked through
 * the link's channel WebInfoId, not through the link itself.
 */
using Lanravia.DAL;
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using static Lanravia.UIContextBase;

namespace Lanravia.BLL
{
    /// <summary>
    /// 平面广告库BLL
    /// </summary>
    public class LinkManager
    {
        /// <summary>
        /// Prefix shared by the grid data action, the permission menu names (LinkEdit, LinkAdd,
        /// LinkDelete), the action URLs, the form validator id and the cache keys. Changing it
        /// changes all of them at once, including the "Link_" prefix that RemoveCache clears.
        /// </summary>
        private static string Command = "Link";
        #region UIContextBase 界面显示部分
        /// <summary>
        /// 获取Grid列表
        /// </summary>
        /// <param name="webId">当前站点标识</param>
        /// <returns></returns>
        public static FlexiGrid GetGrid(long webId)
        {
            // Both dictionaries are fetched once and captured by the column lambdas, so each row
            // reuses them. Rows look up values by their string form: the channel id's ToString and
            // Status's bool ToString, which matches the "True"/"False" keys built by
            // GetStatusDictionary.
            var dcSource = LinkManager.GetChannelList(webId);
            var dcDisplay = LinkManager.GetStatusDictionary();

            // Paged grid whose rows come from the "LinkList" action. Each column lambda maps one
            // Link to the text shown in that cell.
            FlexiGrid grid = SimpleGrid("Link_ApiManager", Command + "List")
                .SetUsePager(true)


                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<Models.Link>(m => m.ID), false, "left", 50))
                .AddGridColumn(new GridColumn("分类", "channelId", GridServiceFun.Creat<Models.Link>(m => dcSource.Lanravia_GetOrDefault(m.LinkChannelId.ToString())), false, "center", 100))
                  .AddGridColumn(new GridColumn("名称", "title", GridServiceFun.Creat<Models.Link>(m => m.title), false, "left", 200))
                .AddGridColumn(new GridColumn("图片", "img", GridServiceFun.Creat<Models.Link>(m => LinkHelper.GetImage("followtips", m.img, m.image, 56, 16)), false, "center", 60))
                .AddGridColumn(new GridColumn("状态", "Status", GridServiceFun.Creat<Models.Link>(m => dcDisplay.Lanravia_GetOrDefault(m.Status.ToString())), false, "center", 50))
                .AddGridColumn(new GridColumn("链接", "url", GridServiceFun.Creat<Models.Link>(m => m.url), false, "center", 120))

                .AddGridColumn(new GridColumn("更新时间", "lastTime", GridServiceFun.Creat<Models.Link>(m => TimeHelper.FormatTime(m.lastTime)), false, "center", 120))
                .AddGridColumn(new GridColumn("更新IP", "lastIp", GridServiceFun.Creat<Models.Link>(m => m.lastIp), false, "center", 100))
                ;

            // Action buttons are added only when a principal with a UserModel is resolved.
            // Otherwise the grid keeps its columns and search fields but has no edit, add, copy or
            // delete controls.
            var ai = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (ai != null && ai.UserModel != null)
            {
                // Per-row edit button. Its URL "LinkEdit?id={id}" is filled from the row's ID
                // value.
                if (AdminHelper.CheckMenus(ai.UserModel, Command + "Edit").success)
                {
                    grid.AddGridColumnButton(new GridColumnButton("Link_Manager", Lanravia.Enum.GridColumnButtonType.顶部弹出窗口, "修改", "Edit_ID", GridServiceFun.Creat<Models.Link>(m => m.ID), "edit", Command + "Edit?id={id}", "", false, "center", 60));
                }
                if (AdminHelper.CheckMenus(ai.UserModel, Command + "Add").success)
                {
                    grid.AddGridButton(new GridButton("Link_Manager", Lanravia.Enum.GridButtonType.顶部弹出窗口, "Add", "添加", Command + "Add", "add", " "));
                    // The copy button sits inside the Add permission check and also needs the
                    // cached debug flag. It batch-submits the selected rows to LinkCopy, which
                    // ends in CopyList.
                    if (WebConfigManager.GetConfigByCache().isDeBug)
                    {
                        grid.AddGridButton(new GridButton("Link_ApiManager", Lanravia.Enum.GridButtonType.批量提交, "Post", "复制", Command + "Copy", "post", " "));
                    }
                }
                if (AdminHelper.CheckMenus(ai.UserModel, Command + "Delete").success)
                {
                    // Batch delete submits the selected rows to LinkDelete, which ends in
                    // DeleteList or DeletebyId.
                    grid.AddGridButton(new GridButton("Link_ApiManager", Lanravia.Enum.GridButtonType.批量提交, "Delete", "删除", Command + "Delete", "delete", " "));
                }

            }

            // Search by channel, whose options come from a second GetChannelList call, and by
            // title text.
            grid.AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.select2, false, "LinkChannelId", "请选择分类", "", 0, GetChannelList(webId)))
                .AddGridSearch(new GridSearch(Lanravia.Enum.DoNetControl.text, true, "title", "标题", "", 100));
            return grid;
        }
        /// <summary>
        /// 获取表单验证（带当前页面标识参数） 用于Index方法页面编辑
        /// </summary>
        /// <param name="webId">当前站点标识</param>
        /// <param name="linkChannelId">当前ModClassId</param>
        /// <param name="groupName">当前组名称</param>
        /// <returns></returns>
        public static FormValidator GetFormValidator(long webId, long linkChannelId, string groupName = "1")
        {
            // The channel's LinkChannelDisplay decides which optional fields join the form. If no
            // channel is found, for example for id 0, the form has only channel, title, sort order
            // and status. Insert and Update validate against this same form.
            var cacheLinkChannel = LinkChannelManager.GetModelbyCacheId(linkChannelId);
            // The validator id includes both webId and linkChannelId, so site 2 with channel 7
            // gets "LinkGetFormValidator_2_7".
            FormValidator fv = SimpleFormValidator("基本信息", Command + "GetFormValidator_" + webId + "_" + linkChannelId)
                .SetGroup(groupName)
                            .AddFormValidatorItem(op => 
                            {
                                // The default is "" and the minimum length is 1, so a channel must
                                // be picked.
                                op.Creat("所属分类", "LinkChannelId", Lanravia.Enum.DoNetControl.select2).SetDefaultValue("").SetParam(GetChannelList(webId)).SetOnShow("请选择所属分类", "请选择所属分类", "请选择所属分类")
             .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.字符, "1", int.MaxValue.ToString(), "请选择所属分类"));
                            })
                            .AddFormValidatorItem(op => 
                            {
                                op.Creat("标题", "title", Lanravia.Enum.DoNetControl.text).SetDefaultValue("").SetOnShow("请输入标题", "请输入标题", "请输入标题")
              .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.字符, "1", "200", "标题请输入200字符以内"));
                            })
                            .AddFormValidatorItem(op => 
                            {
                                // pid is the display sort key, and smaller values show first.
                                // GetListbyChannelId sorts on it ahead of lastTime.
                                op.Creat("排序", "pid", Lanravia.Enum.DoNetControl.number).SetDefaultValue("").SetOnShow("排序用于前台展示并对多条信息进行排序，排序小者先显示", "请输入排序", "请输入排序")
             .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.数字, "0", long.MaxValue.ToString(), "排序请输入[0," + long.MaxValue.ToString() + "]区间的数字"));
                            })
                        ;
            if (cacheLinkChannel != null)
            {
                // The first image field appears for 单图和标题, 单图和标题描述, 双图 and 图片加内容. The channel's
                // Param is passed to the image control.
                if (cacheLinkChannel.LinkChannelDisplay == Lanravia.Enum.LinkChannelDisplay.单图和标题 || cacheLinkChannel.LinkChannelDisplay == Lanravia.Enum.LinkChannelDisplay.单图和标题描述 || cacheLinkChannel.LinkChannelDisplay == Lanravia.Enum.LinkChannelDisplay.双图 || cacheLinkChannel.LinkChannelDisplay == Lanravia.Enum.LinkChannelDisplay.图片加内容)
                {
                    fv.AddFormValidatorItem(op => 
                    {
                        op.Creat("图片", "img", Lanravia.Enum.DoNetControl.image).SetDefaultValue("").SetParam(cacheLinkChannel.Param).SetOnShow("请上传图片", "请上传图片", "请上传图片")
              .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.字符, "1", "200", "图片地址长度应在1-200字符之间"));
                    });
                }
                // Only 双图 adds the second image field "image", so 双图 ends up with both img and
                // image.
                if (cacheLinkChannel.LinkChannelDisplay == Lanravia.Enum.LinkChannelDisplay.双图)
                {
                    fv.AddFormValidatorItem(op => 
                    {
                        op.Creat("图片二", "image", Lanravia.Enum.DoNetControl.image).SetDefaultValue("").SetParam(cacheLinkChannel.Param).SetOnShow("请上传图片二", "请上传图片二", "请上传图片二")
              .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.字符, "1", "200", "图片二地址长度应在1-200字符之间"));
                    });
                }
                // Both this block and the next bind the field "comment", but their display sets do
                // not overlap. Each channel therefore gets at most one comment control: a textarea
                // here, or an editor limited to 1000 characters below.
                if (cacheLinkChannel.LinkChannelDisplay == Lanravia.Enum.LinkChannelDisplay.内容 || cacheLinkChannel.LinkChannelDisplay == Lanravia.Enum.LinkChannelDisplay.图片加内容)
                {
                    fv.AddFormValidatorItem(op => 
                    {
                        op.Creat("其他内容", "comment", Lanravia.Enum.DoNetControl.textarea).SetDefaultValue("").SetOnShow("请输入其他内容", "请输入其他内容", "")
            .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.字符, "0", long.MaxValue.ToString(), "其他内容请输入" + long.MaxValue.ToString() + "个以内的字符"));
                    });
                }
                // 单图和标题描述 and 标题描述 edit "comment" as a rich editor with a 1000-character limit.
                if (cacheLinkChannel.LinkChannelDisplay == Lanravia.Enum.LinkChannelDisplay.单图和标题描述 || cacheLinkChannel.LinkChannelDisplay == Lanravia.Enum.LinkChannelDisplay.标题描述)
                {
                    fv.AddFormValidatorItem(op => 
                    {
                        op.Creat("描述", "comment", Lanravia.Enum.DoNetControl.editor).SetDefaultValue("").SetOnShow("请输入描述", "请输入描述", "")
             .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.字符, "0", "1000", "描述请输入1000个以内的字符"));
                    });
                }
                // The link URL is offered for every display except 标题描述. Its minimum length is 0,
                // so it may be left empty.
                if (cacheLinkChannel.LinkChannelDisplay != Lanravia.Enum.LinkChannelDisplay.标题描述)
                {
                    fv.AddFormValidatorItem(op => 
                    {
                        op.Creat("链接地址", "url", Lanravia.Enum.DoNetControl.text).SetDefaultValue("").SetOnShow("请输入链接地址", "请输入链接地址", "")
             .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.字符, "0", "200", "链接地址请输入200字符以内"));
                    });
                }
            }


            // Status is appended last for every channel, found or not. It must be chosen from the
            // two options of GetStatusDictionary.
            fv.AddFormValidatorItem(op => 
            {
                op.Creat("状态", "Status", Lanravia.Enum.DoNetControl.select2).SetDefaultValue("")
              .SetParam(GetStatusDictionary())
              .SetOnShow("请选择状态", "请选择状态", "请选择状态")
              .SetInputValidator(new InputValidator(Lanravia.Enum.FormValidType.字符, "1", int.MaxValue.ToString(), "请选择状态"));
            })

                         ;
            return fv;
        }
        /// <summary>
        /// 默认的状态字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetStatusDictionary()
        {
            // Keys come from bool.ToString(), giving "False" and "True". Posted select values and
            // the grid's m.Status.ToString() lookup both match these keys.
            Dictionary<string, string> dcDisplay = new Dictionary<string, string>();
            dcDisplay[false.ToString()] = "不显示";
            dcDisplay[true.ToString()] = "显示";
            return dcDisplay;
        }
        /// <summary>
        /// 获取站点标识为CurWebID的站点分类信息,将key为站点Id，value为站点名称
        /// </summary>
        /// <param name="webId">当前站点标识</param>
        /// <returns>返回对应站点信息列表</returns>
        public static Dictionary<string, string> GetChannelList(long webId)
        {
            // Thin wrapper, so the grid column, the search box and the form select all draw on the
            // same channel dictionary for a site.
            Dictionary<string, string> dcSource = LinkChannelManager.GetDictionaryList(webId);
            return dcSource;
        }

        /// <summary>
        /// 清除LinkManager相关缓存
        /// </summary>
        public static void RemoveCache()
        {
            // Removes every cache entry whose key starts with "Link_", which covers each
            // "Link_GetListbyChannelId_{lid}" list.
            CacheHelper.RemoveStart(Command + "_");// 平面广告信息
        }
        #endregion

        #region 增删改等操作方法
        /// <summary>
        /// 插入Link
        /// </summary>
        /// <param name="model"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel Insert(Link model, long webId)
        {
            var result = new ResultModel(Command);
            if (model == null)
            {
                // A null model fails with code 1000 before any validation.
                result.Set(false, 1000, "获取信息失败！");
                return result;
            }
            // The result is replaced by the validator's result, so on failure the validator's own
            // message is returned as is. The form is chosen by the model's LinkChannelId.
            result = GetFormValidator(webId, model.LinkChannelId, "1").Check(model);
            if (result.success)
            {
                result.Set(Command);
                // The add and last time and IP are set to the same values, so a new record starts
                // as unmodified.
                model.addTime = TimeHelper.Now;
                model.addIp = IPUrlHelper.GetIP();
                model.lastTime = model.addTime;
                model.lastIp = model.addIp;
                // The store returns the new id, and only a positive id counts as success.
                model.ID = LinkServices.Insert(model);
                if (model.ID > 0)
                {
                    // The channel count is recomputed before the cache is cleared. The success
                    // result carries the model with its new ID.
                    Lanravia.BLL.LinkChannelManager.UpdateCount(new List<long> { model.LinkChannelId });
                    RemoveCache();
                    result.Set(true, 1002, "操作成功！", model);
                }
                else
                {
                    result.Set(false, 1003, "操作失败！");
                }
            }
            return result;
        }
        /// <summary>
        /// 更新Link
        /// </summary>
        /// <param name="model"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel Update(Link model, long webId)
        {
            var result = new ResultModel(Command);
            if (model == null)
            {
                // A null model fails with code 2000.
                result.Set(false, 2000, "获取信息失败！");
                return result;
            }
            // Validation uses the form of the submitted channel, which may differ from the stored
            // one.
            result = GetFormValidator(webId, model.LinkChannelId, "1").Check(model);
            if (result.success)
            {
                result.Set(Command);
                // The stored record, not the posted one, is updated, so fields outside the form
                // keep their stored values unless SetChangeValue sets them.
                var m = GetModelbyId(model.ID);
                // Rejects records from another site. A record whose LinkChannel is null gives null
                // != webId and is rejected too.
                if (m == null || m.LinkChannel?.WebInfoId != webId)
                {
                    result.Set(false, 2002, "未找到该信息！");
                    return result;
                }
                // The old channel is captured before the copy, since the form includes
                // LinkChannelId and may move the record. A move from channel 3 to 5 recounts both
                // 3 and 5.
                var oldLinkChannelId = m.LinkChannelId;
                // A second validator is built with the same arguments as the check above, and its
                // item list tells SetChangeValue which fields to take from the posted model.
                Lanravia.UI.SetChangeValue(m, model, GetFormValidator(webId, model.LinkChannelId, "1").GetFormValidatorItemArray(), null, true);
                m.lastTime = TimeHelper.Now;
                m.lastIp = IPUrlHelper.GetIP();
                // Only lastTime and lastIp are refreshed; addTime and addIp keep their stored
                // values.
                if (LinkServices.Update(m))
                {
                    Lanravia.BLL.LinkChannelManager.UpdateCount(new List<long> { oldLinkChannelId, m.LinkChannelId });
                    RemoveCache();
                    result.Set(true, 2003, "操作成功！", m);
                }
                else
                {
                    result.Set(false, 2004, "操作失败！");
                }
            }
            return result;
        }
        /// <summary>
        /// 删除Link
        /// </summary>
        /// <param name="id"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long webId, long id)
        {
            var result = new ResultModel(Command);

            var m = GetModelbyId(id);
            // A missing id, or one owned by another site, returns success code 3000 with data 0.
            // Nothing is deleted and no count changes.
            if (m == null || m.LinkChannel?.WebInfoId != webId)
            {
                result.Set(true, 3000, "操作成功！", 0);
                return result;
            }
            if (LinkServices.DeletebyId(id))
            {
                // The channel id is read from the record loaded before deletion, so its count can
                // still be recomputed after the row is gone.
                Lanravia.BLL.LinkChannelManager.UpdateCount(new List<long> { m.LinkChannelId });
                RemoveCache();
                result.Set(true, 3002, "操作成功！");
            }
            else
            {
                result.Set(false, 3003, "操作失败！");
            }

            return result;
        }
        /// <summary>
        /// 批量删除Link
        /// </summary>
        /// <param name="idlist"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(long webId, IList<long> idlist)
        {
            var result = new ResultModel(Command);
            // An empty or null selection fails with code 4000.
            if (idlist == null || idlist.Count == 0)
            {
                result.Set(false, 4000, "请选择要删除的信息！");
                return result;
            }
            // Filters the requested ids to those whose channel belongs to webId. Ids from other
            // sites or unknown ids are dropped without notice.
            var list = LinkManager.GetAllList(0, li => li.LinkChannel.WebInfoId == webId && idlist.Contains(li.ID));
            if (list == null || list.Count == 0)
            {
                // Nothing matched, so code 4001 is returned with success false and nothing is
                // deleted.
                result.Set(false, 4001, "操作成功！");
                return result;
            }
            // Only the ids that passed the site filter are sent for deletion.
            List<long> idlist2 = new List<long>();
            foreach (var m in list)
            {
                idlist2.Add(m.ID);
            }
            if (LinkServices.DeleteList(idlist2))
            {
                // Channel ids are taken from the loaded records, one per record, so a channel
                // holding several deleted links appears more than once in the list.
                Lanravia.BLL.LinkChannelManager.UpdateCount(list.Select(m => m.LinkChannelId).ToList());
                RemoveCache();

                result.Set(true, 4004, "操作成功！");
            }
            else
            {
                result.Set(false, 4005, "操作失败！");
            }
            return result;
        }
        /// <summary>
        /// 批量拷贝Link
        /// </summary>
        /// <param name="idlist"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel CopyList(long webId, IList<long> idlist)
        {
            var result = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                // An empty or null selection fails with code 5000. If none of the ids belong to
                // the site, code 5002 follows.
                result.Set(false, 5000, "请选择要复制的信息！");
                return result;
            }
            var list = LinkManager.GetAllList(0, li => li.LinkChannel.WebInfoId == webId && idlist.Contains(li.ID));
            if (list == null || list.Count == 0)
            {
                result.Set(false, 5002, "请选择要复制的信息！");
                return result;
            }

            List<Link> idlist2 = new List<Link>();
            foreach (var id in list)
            {
                // Each copy is produced by CopyToModel onto a fresh Link. No time or IP is stamped
                // here, so the copies carry the source records' values.
                idlist2.Add(id.CopyToModel<Link>(new Link()));
            }
            if (LinkServices.InsertList(idlist2))
            {
                // Counts are recomputed for the channels of the inserted copies.
                Lanravia.BLL.LinkChannelManager.UpdateCount(idlist2.Select(m => m.LinkChannelId).ToList());
                RemoveCache();
                result.Set(true, 5003, "操作成功！");
            }
            else
            {
                result.Set(false, 5004, "操作失败！");
            }
            return result;
        }
        #endregion

        #region 在BLL层使用 方法
        /// <summary> 根据ID获取数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static Link GetModelbyId(long ID)
        {
            // No site check is made here. Update and DeletebyId compare LinkChannel.WebInfoId
            // themselves after calling this.
            return LinkServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 包含webId的查询
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static Link GetModelbyId(long ID, long webId)
        {
            // Asks for at most one row that matches both the id and the site's channel. Null is
            // returned when none match.
            var list = LinkManager.GetAllList(1, m => m.ID == ID && m.LinkChannel.WebInfoId == webId);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 根据分类获取列表
        /// </summary>
        /// <param name="lid"></param>
        /// <returns></returns>
        public static IList<Link> GetListbyChannelId(long lid)
        {
            // Each channel id has its own cache entry. A cache miss yields null and falls through
            // to the query.
            var list = (IList<Link>)Lanravia.CacheHelper.Get(Command + "_GetListbyChannelId_" + lid);
            if (list == null)
            {
                // The filter starts as always-true. An lid of 0 or less adds no channel condition,
                // so visible links from all channels are returned.
                Expression<Func<Link, bool>> linqWhere = MyExtensions.True<Link>();
                if (lid > 0)
                {
                    linqWhere = linqWhere.And(m => m.LinkChannelId == lid);
                }
                // Only links whose Status is true are listed.
                linqWhere = linqWhere.And(model => model.Status);
                // Sorted by pid with flag false and then by lastTime with flag true. This matches
                // the help text that smaller pid values show first.
                list = GetAllList(0, linqWhere, new Dictionary<Expression<Func<Link, object>>, bool>() { { model => model.pid, false }, { model => model.lastTime, true } });
                // A null result is not cached, so it is queried again on the next call. An empty
                // list is cached until RemoveCache runs.
                if (list != null)
                {
                    Lanravia.CacheHelper.Set(Command + "_GetListbyChannelId_" + lid, list);
                }
                return list;
            }
            return list;
        }
        /// <summary>
        /// 默认取1条记录
        /// </summary>
        /// <param name="lid"></param>
        /// <returns></returns>
        public static Link GetModelbyChannelId(long lid)
        {
            // Returns the first visible link in that order, that is the lowest pid, or null when
            // there is none.
            var list = GetListbyChannelId(lid);
            if (list == null) return null;
            return list.FirstOrDefault();
        }
        #endregion

        #region ，采用标准IModelsDAL接口 方法
        /// <summary>
        /// 默认对象操作，采用标准IModelsDAL接口
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="isDesc"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<Link> GetAllList(int pageSize, int pageIndex, out long doCount, Expression<Func<Link, object>> linqOrder = null, bool isDesc = false, Expression<Func<Link, bool>> linqWhere = null)
        {
            // Paged pass-through with one sort key. doCount receives the matching total from the
            // service.
            return Lanravia.MySystemData.MySystemDataServiceBase<Link>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }
        /// <summary>
        /// 默认对象操作，采用标准IModelsDAL接口
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="doCount"></param>
        /// <param name="linqOrder"></param>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<Link> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<Expression<Func<Link, object>>, bool> linqOrder, Expression<Func<Link, bool>> linqWhere = null)
        {
            // Paged pass-through where each dictionary entry is a sort key paired with its
            // direction flag, applied in the dictionary's order.
            return Lanravia.MySystemData.MySystemDataServiceBase<Link>.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }
        /// <summary>
        /// 默认对象操作，采用标准IModelsDAL接口
        /// </summary>
        /// <param name="count"></param>
        /// <param name="linqWhere"></param>
        /// <param name="linqOrder"></param>
        /// <param name="isDesc"></param>
        /// <returns></returns>
        public static IList<Link> GetAllList(int count = 0, Expression<Func<Link, bool>> linqWhere = null, Expression<Func<Link, object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged pass-through limited by count. DeleteList and CopyList call it with 0, and
            // the single-record lookup calls it with 1.
            return Lanravia.MySystemData.MySystemDataServiceBase<Link>.GetAllList(count, linqWhere, linqOrder, isDesc);
        }
        /// <summary>
        /// 默认对象操作，采用标准IModelsDAL接口
        /// </summary>
        /// <param name="count"></param>
        /// <param name="linqWhere"></param>
        /// <param name="linqOrder"></param>
        /// <returns></returns>
        public static IList<Link> GetAllList(int count, Expression<Func<Link, bool>> linqWhere, Dictionary<Expression<Func<Link, object>>, bool> linqOrder)
        {
            // Unpaged pass-through taking ordered sort keys with flags, as GetListbyChannelId uses
            // it.
            return Lanravia.MySystemData.MySystemDataServiceBase<Link>.GetAllList(count, linqWhere, linqOrder);
        }
        /// <summary>
        /// 默认对象操作，采用标准IModelsDAL接口
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(Expression<Func<Link, bool>> linqWhere = null)
        {
            // Counts the rows matching linqWhere, or every row when it is null.
            return Lanravia.MySystemData.MySystemDataServiceBase<Link>.GetCount(linqWhere);
        }
        #endregion
    }
}
