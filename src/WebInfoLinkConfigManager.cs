/*
 * Manages the records that each describe one field of a dynamic form (WebInfoLinkConfig), grouped
 * by link channel. It builds the admin grid and the admin edit form, and it validates, stores,
 * copies, moves and deletes these records through the DAL services. It also turns the visible
 * records of one channel into a ready form validator for WebInfoLink input. Insert and Update
 * first check the model against GetFormValidator, then reject a channel and name pair that already
 * exists, then persist. Every cache key here begins with Command + "_", and every successful write
 * calls RemoveCache, so cached column lists, channel lists, single records and built validators
 * are rebuilt on next use.
 */
using Lanravia.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 网站参数常规信息配置
    /// </summary>
    public class WebInfoLinkConfigManager
    {
        #region--------------------基本信息--------------------

        /// <summary>
        /// 命名
        /// </summary>
        public static string Command { get { return "WebInfoLinkConfig"; } }

        /// <summary>
        /// 获取Grid配置
        /// </summary>
        /// <returns></returns>
        public static UIContextBase.FlexiGrid GetGrid()
        {
            // Both lookup dictionaries are loaded once per grid build and captured by the column
            // lambdas below, so each row's channel and control names come from this one snapshot
            // rather than a fresh query per row.
            var webChannelList = BLL.WebInfoLinkChannelManager.GetDictionaryList();
            // Maps a DoNetControl value, as a string key, to its display name for the 控件 column;
            // the lambda turns the enum into that key with + "".
            var dlist = UI.GetDoNetControlList();
            // Columns are fixed for everyone; only the buttons added below depend on the signed-in
            // admin's menu rights.
            var gridData = UIContextBase.SimpleGrid("Link_ApiManager", Command + "List")
                .SetUsePager(true)
                .AddGridColumn(new GridColumn("ID", "ID", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.ID)))
                .AddGridColumn(new GridColumn("所属栏目", "LinkChannelId", GridServiceFun.Creat<WebInfoLinkConfig>(m => webChannelList.GetStringValue(m.LinkChannelId + "")), false, "left", 100))
                .AddGridColumn(new GridColumn("标题", "Title", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.Title), false, "left", 100))
                .AddGridColumn(new GridColumn("名称", "Name", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.Name), false, "left", 100))
                .AddGridColumn(new GridColumn("必填", "IsRequired", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.IsRequired ? "必填" : ""), false, "left", 50))
                .AddGridColumn(new GridColumn("默认提示", "OnShow", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.OnShow), false, "left", 200))
                .AddGridColumn(new GridColumn("最小值", "MinLength", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.MinLength), false, "left", 50))
                .AddGridColumn(new GridColumn("最大值", "MaxLength", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.MaxLength), false, "left", 50))
                .AddGridColumn(new GridColumn("排序", "Pid", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.Pid), false, "left", 60))
                .AddGridColumn(new GridColumn("显示", "IsDisplay", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.IsDisplay ? "显示" : "隐藏"), false, "left", 60))
                .AddGridColumn(new GridColumn("控件", "DoNetControl", GridServiceFun.Creat<WebInfoLinkConfig>(m => dlist.GetStringValue(m.DoNetControl + "")), false, "left", 100))
            ;
            // With no principal or no user model, the grid keeps only its columns and search
            // fields, so no add, edit, copy, move or delete action is offered.
            var model = AuthorizeIHelper.GetPrincipal<PermissionsAdmin>();
            if (model != null && model.UserModel != null)
            {
                // Edit rights grant two actions: the toolbar button that moves the selected rows
                // to another channel, and the per-row edit link whose {id} is filled from each
                // row's ID.
                if (AdminHelper.CheckMenus(model.UserModel, Command + "Edit").success)
                {
                    gridData.AddGridButton(new GridButton("Link_ApiManager", Enum.GridButtonType.B, "ChangeChannel", "将选中信息转移到搜索条件的分类", Command + "ChangeChannel", "post"));
                    gridData.AddGridColumnButton(new GridColumnButton("Link_Manager", Enum.GridColumnButtonType.Edit, "修改", "Edit_ID", GridServiceFun.Creat<WebInfoLinkConfig>(m => m.ID), "edit", Command + "Edit?id={id}", ""));

                }
                // The Add and Copy buttons are tied to the Add menu right, since copying creates
                // new records.
                if (AdminHelper.CheckMenus(model.UserModel, Command + "Add").success)
                {
                    gridData.AddGridButton(new GridButton("Link_Manager", Enum.GridButtonType.Add, "Add", "添加", Command + "Add", "add"));

                    // Copy is offered only when the cached site configuration has its debug flag
                    // set, on top of the Add right.
                    if (WebConfigManager.GetConfigByCache().isDeBug)
                    {
                        gridData.AddGridButton(new GridButton("Link_ApiManager", Enum.GridButtonType.B, "Post", "复制", Command + "Copy", "post"));

                    }
                }
                // Delete posts the selected IDs to the Delete action, which ends in DeleteList or
                // DeletebyId.
                if (AdminHelper.CheckMenus(model.UserModel, Command + "Delete").success)
                {
                    gridData.AddGridButton(new GridButton("Link_ApiManager", Enum.GridButtonType.B, "Delete", "删除", Command + "Delete", "delete"));

                }
            }
            // The channel search reuses the same webChannelList as the 所属栏目 column, so search
            // choices and displayed names agree.
            gridData.AddGridSearch(new GridSearch(Enum.DoNetControl.SelectChannel, false, "LinkChannelId", "请选择分类", "", 0, webChannelList))
                    .AddGridSearch(new GridSearch(Enum.DoNetControl.Text, true, "Title", "参数标题"))
                    .AddGridSearch(new GridSearch(Enum.DoNetControl.Text, true, "Name", "参数名"));
            // The grid is built fresh on each call; nothing here is cached.
            return gridData;
        }


        /// <summary>
        /// 前端表单配置
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetFormValidator(string groupName = "1")
        {
            // This form is both the admin edit page and the rule set that Insert and Update run
            // through Check, so a rule added here also applies on save. Select fields are made
            // required with a Length rule of 1 to int.MaxValue, which turns into the text bound
            // "2147483647": an empty selection has length 0 and fails.
            return UIContextBase.SimpleFormValidator("基本信息", "WebInfoLinkConfigGetFormValidator")
                   .SetGroup(groupName)
                   .AddFormValidatorItem(op =>
                   {
                       // The channel choices come from the channel manager's dictionary, the same
                       // source the grid uses.
                       op.Creat("所属栏目", "LinkChannelId", Enum.DoNetControl.SelectChannel).SetDefaultValue("").SetParam(BLL.WebInfoLinkChannelManager.GetDictionaryList()).SetOnShow("请选择所属栏目", "请选择所属栏目", "请选择所属栏目").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "1", int.MaxValue + "", "请选择所属栏目"));
                   })
                   .AddFormValidatorItem(op =>
                   {
                       op.Creat("标题", "Title", Enum.DoNetControl.Text).SetDefaultValue("").SetOnShow("请输入标题", "请输入标题", "标题不能留空").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "1", "100", "标题请输入1-100字符"));
                   })
                   .AddFormValidatorItem(op =>
                   {
                       // Choices for the field name come from GetColumnList, so a record can only
                       // name a WebInfoLink property that the exclusion list there leaves in.
                       op.Creat("字段名", "Name", Enum.DoNetControl.SelectChannel).SetDefaultValue("").SetOnShow("请选择字段名", "请选择字段名", "请选择字段名").SetParam(GetColumnList()).SetInputValidator(new InputValidator(Enum.FormValidType.Length, "1", int.MaxValue + "", "请选择字段名"));
                   })
                   .AddFormValidatorItem(op =>
                   {
                       // The control types offered here are the same list the grid uses to show a
                       // control's name.
                       op.Creat("控件", "DoNetControl", Enum.DoNetControl.SelectChannel).SetDefaultValue("").SetParam(UI.GetDoNetControlList()).SetOnShow("请选择控件", "请选择控件", "请选择控件").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "1", int.MaxValue + "", "请选择控件"));
                   })
                   .AddFormValidatorItem(op =>
                   {
                       // Pid is the sort key used by GetCacheList; the message embeds
                       // long.MaxValue, giving "排序请输入[0-9223372036854775807]之间的数字".
                       op.Creat("排序", "Pid", Enum.DoNetControl.Text).SetDefaultValue("").SetOnShow("请输入排序", "请输入排序", "排序不能留空").SetInputValidator(new InputValidator(Enum.FormValidType.NumberInt, "0", long.MaxValue + "", "排序请输入[0-" + long.MaxValue + "]之间的数字"));
                   })
                   .AddFormValidatorItem(op =>
                   {
                       // Param may contain the {realWebId} and {webId} placeholders that
                       // GetCreatFormValidator replaces.
                       op.Creat("参数", "Param", Enum.DoNetControl.Text).SetDefaultValue("").SetOnShow("请输入参数", "请输入参数", "").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "0", "200", "参数请输入200字符以内"));
                   })
                   .AddFormValidatorItem(op =>
                   {
                       // DefaultValue carries no input validator, so any text, including empty, is
                       // accepted.
                       op.Creat("默认值", "DefaultValue", Enum.DoNetControl.Text).SetDefaultValue("").SetOnShow("请输入默认值", "请输入默认值", "");
                   })
                   .AddFormValidatorItem(op =>
                   {
                       op.Creat("默认提示", "OnShow", Enum.DoNetControl.Text).SetDefaultValue("").SetOnShow("请输入默认提示", "请输入默认提示", "").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "0", "500", "默认提示请输入500字符以内"));
                   })
                   .AddFormValidatorItem(op =>
                   {
                       // For Datalist controls the first OnShow argument lists the two choices
                       // separated by "|", here 显示 and 隐藏 for the boolean IsDisplay.
                       op.Creat("是否显示", "IsDisplay", Enum.DoNetControl.Datalist).SetDefaultValue("").SetOnShow("显示|隐藏", "请选择是否显示", "");
                   })
                    .AddFormValidatorItem(op =>
                    {
                        op.Creat("禁止操作", "IsDisabled", Enum.DoNetControl.Datalist).SetDefaultValue("").SetOnShow("禁止操作|允许操作", "请选择是否禁止操作", "");
                    })
                     .AddFormValidatorItem(op =>
                     {
                         // IsRequired later decides whether the generated field gets a required
                         // message in GetCreatFormValidator.
                         op.Creat("必填项", "IsRequired", Enum.DoNetControl.Datalist).SetDefaultValue("").SetOnShow("必填项|可选项", "请选择是否必填项", "");
                     })
                      .AddFormValidatorItem(op =>
                      {
                          // FormValidType, MinLength and MaxLength together become the
                          // InputValidator of the generated field.
                          op.Creat("限制类型", "FormValidType", Enum.DoNetControl.SelectChannel).SetDefaultValue("").SetParam(UI.GetFormValidTypeList()).SetOnShow("请选择限制类型", "请选择限制类型", "请选择限制类型").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "1", int.MaxValue + "", "请选择限制类型"));
                      })
                       .AddFormValidatorItem(op =>
                       {
                           // MinLength and MaxLength are checked only as text of up to 100
                           // characters, not as numbers.
                           op.Creat("最小值", "MinLength", Enum.DoNetControl.Text).SetDefaultValue("").SetOnShow("请输入最小值", "请输入最小值", "").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "0", "100", "最小值请选择100字符以内"));
                       })
                        .AddFormValidatorItem(op =>
                        {
                            op.Creat("最大值", "MaxLength", Enum.DoNetControl.Text).SetDefaultValue("").SetOnShow("请输入最大值", "请输入最大值", "").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "0", "100", "最大值请选择100字符以内"));
                        })
                         .AddFormValidatorItem(op =>
                         {
                             op.Creat("校验错误提示", "LengthError", Enum.DoNetControl.Text).SetDefaultValue("").SetOnShow("请输入校验错误提示", "请输入校验错误提示", "").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "0", "500", "校验错误提示请输入500字符以内"));
                         })
                          .AddFormValidatorItem(op =>
                          {
                              // An empty selection is allowed here (minimum length 0). A non-zero
                              // ValidList is what adds a regex validator to the generated field.
                              op.Creat("正则验证", "ValidList", Enum.DoNetControl.SelectChannel).SetDefaultValue("").SetParam(UI.GetValidTypeList()).SetOnShow("请选择正则验证", "请选择正则验证", "").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "0", int.MaxValue + "", "请选择正则验证"));
                          })
                           .AddFormValidatorItem(op =>
                           {
                               // The form itself does not require this text; Insert and Update
                               // demand it only when ValidList is non-zero.
                               op.Creat("正则错误提示", "ValidError", Enum.DoNetControl.Text).SetDefaultValue("").SetOnShow("请输入正则错误提示", "请输入正则错误提示", "").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "0", "500", "正则错误提示请输入500字符以内"));
                           })
                    ;
        }


        /// <summary>
        /// 获取参数列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetColumnList()
        {
            // The result is cached under Command + "_GetColumnList_", so reflection runs once
            // until RemoveCache clears the key.
            return CacheHelper.GetOrSet(Command + "_GetColumnList_", () =>
             {
                 // The nine nested AddProperty calls collect the names of the WebInfoLink
                 // properties that must not be offered as field names: ID, LinkChannelId,
                 // WebInfoId, LinkChannel, WebInfo, AddTime, AddIp, LastTime and LastIp. Only the
                 // dictionary keys are kept, lower-cased, so the test below ignores case.
                 var list = PropertyHelper.AddProperty<WebInfoLink>(
                  PropertyHelper.AddProperty<WebInfoLink>(
                    PropertyHelper.AddProperty<WebInfoLink>(
                      PropertyHelper.AddProperty<WebInfoLink>(
                        PropertyHelper.AddProperty<WebInfoLink>(
                          PropertyHelper.AddProperty<WebInfoLink>(
                            PropertyHelper.AddProperty<WebInfoLink>(
                              PropertyHelper.AddProperty<WebInfoLink>(
                                PropertyHelper.AddProperty<WebInfoLink>(
                                new Dictionary<string, bool>()
                              , m => m.ID)
                              , m => m.LinkChannelId)
                              , m => m.WebInfoId)
                              , m => m.LinkChannel)
                              , m => m.WebInfo)
                              , m => m.AddTime)
                              , m => m.AddIp)
                              , m => m.LastTime)
                              , m => m.LastIp)
                              .Keys.Select(x => x.ToLower());
                 // Each remaining property name is stored as both key and value. A property named
                 // Summary, for example, would give the entry "Summary" → "Summary" and show as
                 // the choice Summary.
                 var model = new Dictionary<string, string>();
                 // An exception while reading properties is swallowed, and whatever entries were
                 // gathered so far, possibly none, are returned and cached.
                 try
                 {
                     var _PropertyInfo = typeof(WebInfoLink).GetProperties();
                     if (_PropertyInfo != null)
                     {
                         foreach (System.Reflection.PropertyInfo pi in _PropertyInfo)
                         {
                             // The property name is lower-cased to match the lower-cased exclusion
                             // keys.
                             if (!list.Contains(pi.Name.ToLower()))
                             { model[pi.Name] = pi.Name; }
                         }
                     }
                 }
                 catch
                 {
                 }
                 // The dictionary is what the Name select in GetFormValidator offers.
                 return model;
             });
        }


        /// <summary>
        /// 清空缓存
        /// </summary>
        public static void RemoveCache()
        {
            // Clears every key in this class at once, because each key built here begins with
            // "WebInfoLinkConfig_": column list, per-channel lists, single records and generated
            // validators.
            CacheHelper.RemoveStart(Command + "_");
        }

        #endregion

        #region--------------------数据库操作--------------------


        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Insert(WebInfoLinkConfig model)
        {
            // The error codes 10000 to 10005 mark the exit point: 10000 null model, 10002 missing
            // regex message, 10003 duplicate name in channel, 10004 success, 10005 storage
            // failure.
            var resultModel = new ResultModel(Command);
            if (model == null)
            {
                resultModel.Set(false, 10000, "获取信息失败！");
            }
            else
            {
                // The Check result replaces the starting result, so a failed form rule is returned
                // as Check reported it.
                resultModel = GetFormValidator("1").Check(model);
                if (resultModel.success)
                {
                    // A regex rule is chosen (ValidList non-zero) but no message is given: refuse,
                    // because GetCreatFormValidator attaches ValidError as the text shown when
                    // that regex fails.
                    resultModel.Set(Command);
                    //判断规则提示是否填写
                    if (model.ValidList != 0 && string.IsNullOrWhiteSpace(model.ValidError))
                    {
                        resultModel.Set(false, 10002, "请输入正则错误提示!");
                        return resultModel;
                    }
                    // Any record with the same channel and name blocks the insert; a name may
                    // repeat only across different channels.
                    var oldModel = GetModelbyName(model.LinkChannelId, model.Name);
                    if (oldModel != null && oldModel.Any())
                    {
                        resultModel.Set(false, 10003, "该栏目已存在该字段信息!");
                        return resultModel;
                    }
                    // Audit fields are stamped here and not taken from the submitted model.
                    model.AddTime = TimeHelper.Now;
                    model.AddIp = IPUrlHelper.GetIP();
                    // The channel object is loaded to match LinkChannelId before storing, as
                    // Update and ChangeChannel also do.
                    model.LinkChannel = BLL.WebInfoLinkChannelManager.GetModelbyId(model.LinkChannelId);
                    // The DAL returns the new key; a value of 0 or less is treated as failure and
                    // leaves the cache untouched.
                    model.ID = DAL.WebInfoLinkConfigServices.Insert(model);
                    if (model.ID > 0)
                    {
                        //清除缓存
                        RemoveCache();
                        resultModel.Set(true, 10004, "操作成功！", model);
                    }
                    else
                    {
                        resultModel.Set(false, 10005, "操作失败！");
                    }
                }
            }
            return resultModel;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static ResultModel Update(WebInfoLinkConfig model)
        {
            // Codes 20000 to 20006 mirror those in Insert, with 20004 for an ID that no longer
            // exists.
            var resultModel = new ResultModel(Command);
            if (model == null)
            {
                resultModel.Set(false, 20000, "获取信息失败！");
            }
            else
            {
                resultModel = GetFormValidator("1").Check(model);
                if (resultModel.success)
                {
                    resultModel.Set(Command);
                    //判断规则提示是否填写
                    if (model.ValidList != 0 && string.IsNullOrWhiteSpace(model.ValidError))
                    {
                        resultModel.Set(false, 20001, "请输入正则错误提示!");
                        return resultModel;
                    }
                    // GetModelbyName returns at most two rows, which is enough here. If record 5
                    // keeps its own name, the only match is ID 5 and the check passes. If record 9
                    // in the same channel already uses the name, at least one returned row has an
                    // ID other than 5, so the update is refused.
                    var oldModel = GetModelbyName(model.LinkChannelId, model.Name);
                    if (oldModel != null && oldModel.Any(m => (m.ID != model.ID)))
                    {
                        resultModel.Set(false, 20003, "该栏目已存在该字段信息!");
                        return resultModel;
                    }
                    // The stored record is reloaded and the submitted values are applied onto it,
                    // so fields absent from the submission start from their stored values.
                    var newModel = GetModelbyId(model.ID);
                    if (newModel == null)
                    {
                        resultModel.Set(false, 20004, "未找到该信息！");
                    }
                    else
                    {
                        // The item array of the same form used by Check is passed alongside the
                        // submitted model when values are applied.
                        newModel.SetChangeValue(model, GetFormValidator("1").GetFormValidatorItemArray());
                        // The channel object is reloaded in case LinkChannelId changed.
                        newModel.LinkChannel = BLL.WebInfoLinkChannelManager.GetModelbyId(model.LinkChannelId);
                        if (DAL.WebInfoLinkConfigServices.Update(newModel))
                        {
                            //清除缓存
                            RemoveCache();
                            resultModel.Set(true, 20005, "操作成功！", newModel);
                        }
                        else
                        {
                            resultModel.Set(false, 20006, "操作失败！");
                        }

                    }
                }
            }
            return resultModel;
        }

        /// <summary>
        /// 根据Id获取信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static WebInfoLinkConfig GetModelbyId(long ID)
        {
            // Goes straight to the DAL with no cache; the uncached read is used by Update,
            // DeletebyId and GetModelbyCacheId on a miss.
            return DAL.WebInfoLinkConfigServices.GetModelbyId(ID);
        }
        /// <summary>
        /// 根据栏目和名称获取信息
        /// </summary>
        /// <param name="lid"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static IList<WebInfoLinkConfig> GetModelbyName(long lid, string name)
        {
            // A cap of 2 rows in ID order is enough for both callers: Insert only needs to know
            // whether any row exists, and Update needs one row whose ID differs from its own.
            return GetAllList(2, li => li.LinkChannelId == lid && li.Name == name, m => m.ID, false);
        }

        /// <summary>
        /// 根据Id获取信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static WebInfoLinkConfig GetModelbyCacheId(long id)
        {
            // The key Command + "_" + id shares the class prefix, so RemoveCache also drops cached
            // single records after any write.
            var model = (WebInfoLinkConfig)CacheHelper.Get(Command + "_" + id);
            if (model == null)
            {
                model = GetModelbyId(id);
                // Only found records are cached; an unknown id queries the DAL again on every
                // call.
                if (model != null)
                {
                    CacheHelper.Set(Command + "_" + id, model);
                }
            }
            return model;
        }




        /// <summary>
        /// 根据Id删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel DeletebyId(long id, long webId)
        {
            // Codes 3000, 3002 and 3003 cover the missing, succeeded and failed cases. The webId
            // argument does not take part in the lookup or the delete.
            var resultModel = new ResultModel(Command);
            // Checking existence first gives a distinct "not found" result instead of a plain DAL
            // failure.
            if (GetModelbyId(id) == null)
            {
                resultModel.Set(false, 3000, "该条信息不存在！");
            }
            else
            {
                if (DAL.WebInfoLinkConfigServices.DeletebyId(id))
                {
                    //清除缓存
                    RemoveCache();
                    resultModel.Set(true, 3002, "操作成功！成功删除了1条数据！");

                }
                else
                {
                    resultModel.Set(false, 3003, "操作失败！");
                }
            }
            return resultModel;
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="idlist"></param>
        /// <param name="webId"></param>
        /// <returns></returns>
        public static ResultModel DeleteList(IList<long> idlist, long webId)
        {
            var resultModel = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                resultModel.Set(false, 4000, "请选择要删除的信息！");
            }
            else
            {
                // The IDs are re-read from storage, so only IDs that still exist reach the delete.
                // With input [4, 99] where 99 is gone, only 4 is deleted and the result is still
                // success.
                var listNews = GetAllList(0, li => idlist.Contains(li.ID));
                // No matching rows gives the same 4000 result as an empty selection.
                if (listNews == null || listNews.Count == 0)
                {
                    resultModel.Set(false, 4000, "请选择要删除的信息！");
                }
                else
                {
                    List<long> deleteId = new List<long>();
                    foreach (var li in listNews)
                    {
                        deleteId.Add(li.ID);
                    }
                    if (DAL.WebInfoLinkConfigServices.DeleteList(deleteId))
                    {
                        //清除缓存
                        RemoveCache();
                        resultModel.Set(true, 3004, "操作成功！");

                    }
                    else
                    {
                        resultModel.Set(false, 3005, "操作失败！");
                    }
                }
            }
            return resultModel;
        }
        /// <summary>
        /// 批量复制
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel CopyList(IList<long> idlist)
        {
            // Codes 5000 to 5004. Unlike Insert, no channel and name uniqueness check runs when
            // copies are created.
            var resultModel = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                resultModel.Set(false, 5000, "请选择要复制的信息！");
            }
            else
            {
                var listNews = GetAllList(0, li => idlist.Contains(li.ID));
                if (listNews == null || listNews.Count == 0)
                {
                    resultModel.Set(false, 5002, "请选择要复制的信息！");
                }
                else
                {
                    List<WebInfoLinkConfig> addNews = new List<WebInfoLinkConfig>();
                    foreach (var li in listNews)
                    {
                        // Each source row is copied into a fresh WebInfoLinkConfig instance, and
                        // all copies are inserted in one batch call.
                        addNews.Add(li.CopyToModel(new WebInfoLinkConfig()));
                    }
                    if (DAL.WebInfoLinkConfigServices.InsertList(addNews))
                    {
                        //清除缓存
                        RemoveCache();
                        resultModel.Set(true, 5003, "操作成功！");
                    }
                    else
                    {
                        resultModel.Set(false, 5004, "操作失败！");
                    }
                }
            }
            return resultModel;
        }

        /// <summary>
        /// 转移分类
        /// </summary>
        /// <param name="newChannelId"></param>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static ResultModel ChangeChannel(long newChannelId, IList<long> idlist)
        {
            // Codes 8000 to 8006. The records are loaded before the target channel is checked, so
            // an empty or stale selection is reported ahead of a bad channel.
            var resultModel = new ResultModel(Command);
            if (idlist == null || idlist.Count == 0)
            {
                resultModel.Set(false, 8000, "请选择要转移的信息！");
            }
            else
            {
                var listNews = GetAllList(0, li => idlist.Contains(li.ID));
                if (listNews == null || listNews.Count == 0)
                {
                    resultModel.Set(false, 8002, "请选择要转移的信息！");
                }
                else
                {
                    // The target channel must exist; otherwise nothing is changed and 8003 is
                    // returned.
                    var newChannel = BLL.WebInfoLinkChannelManager.GetModelbyId(newChannelId);
                    if (newChannel == null)
                    {
                        resultModel.Set(false, 8003, "请选择要转移到的栏目！");
                        return resultModel;
                    }
                    // Both the key and the channel object are set so each record stays consistent,
                    // as Insert and Update do. The channel and name uniqueness rule is not checked
                    // here.
                    foreach (var li in listNews)
                    {
                        li.LinkChannelId = newChannelId;
                        li.LinkChannel = newChannel;
                    }
                    // All moved rows are written in a single UpdateList call; the cache is cleared
                    // only when it reports success.
                    if (DAL.WebInfoLinkConfigServices.UpdateList(listNews))
                    {
                        //清除缓存
                        RemoveCache();
                        resultModel.Set(true, 8005, "操作成功！");

                    }
                    else
                    {
                        resultModel.Set(false, 8006, "操作失败！");
                    }
                }
            }
            return resultModel;
        }

        /// <summary>
        ///  获取所有信息
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<WebInfoLinkConfig> GetAllList(int pageSize, int pageIndex, out long doCount, System.Linq.Expressions.Expression<System.Func<WebInfoLinkConfig, Object>> linqOrder = null, bool isDesc = false, System.Linq.Expressions.Expression<System.Func<WebInfoLinkConfig, bool>> linqWhere = null)
        {
            // Paged form: doCount receives the total number of matches, and one expression with
            // isDesc sets the sort.
            return DAL.WebInfoLinkConfigServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, isDesc, linqWhere);
        }

        /// <summary>
        ///  获取所有信息
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<WebInfoLinkConfig> GetAllList(int pageSize, int pageIndex, out long doCount, Dictionary<System.Linq.Expressions.Expression<System.Func<WebInfoLinkConfig, Object>>, bool> linqOrder, System.Linq.Expressions.Expression<System.Func<WebInfoLinkConfig, bool>> linqWhere = null)
        {
            // Paged form taking several sort expressions, each paired with a bool in the
            // dictionary.
            return DAL.WebInfoLinkConfigServices.GetAllList(pageSize, pageIndex, out doCount, linqOrder, linqWhere);
        }

        /// <summary>
        ///  获取所有信息
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<WebInfoLinkConfig> GetAllList(int count = 0, System.Linq.Expressions.Expression<System.Func<WebInfoLinkConfig, bool>> linqWhere = null, System.Linq.Expressions.Expression<System.Func<WebInfoLinkConfig, Object>> linqOrder = null, bool isDesc = false)
        {
            // Unpaged form. Callers here pass 0 for count when every match is wanted, as
            // DeleteList and GetCacheList do, and 2 to cap the result, as GetModelbyName does.
            return DAL.WebInfoLinkConfigServices.GetAllList(count, linqWhere, linqOrder, isDesc);
        }

        /// <summary>
        ///  获取所有信息
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static IList<WebInfoLinkConfig> GetAllList(int count, System.Linq.Expressions.Expression<System.Func<WebInfoLinkConfig, bool>> linqWhere, Dictionary<System.Linq.Expressions.Expression<System.Func<WebInfoLinkConfig, Object>>, bool> linqOrder)
        {
            // Unpaged form with the dictionary of sort expressions.
            return DAL.WebInfoLinkConfigServices.GetAllList(count, linqWhere, linqOrder);
        }

        /// <summary>
        /// 获取栏目下所有参数信息
        /// </summary>
        /// <param name="lid"></param>
        /// <returns></returns>
        public static IList<WebInfoLinkConfig> GetCacheList(long lid)
        {
            // Cached per channel under Command + "_GetCacheList_" + lid until the next write calls
            // RemoveCache.
            return CacheHelper.GetOrSet(Command + "_GetCacheList_" + lid, () =>
            {
                // Starts from an always-true predicate and narrows it to the channel's visible
                // records, so hidden fields never reach a generated form.
                var where = MyExtensions.True<WebInfoLinkConfig>();
                where = where.And(m => (m.LinkChannelId == lid && m.IsDisplay));
                // Ordered by Pid ascending, which sets the order of the generated form's fields. A
                // null result is cached as an empty list, so callers never get null from this
                // method.
                return GetAllList(0, where, m => m.Pid, false) ?? new List<WebInfoLinkConfig>();
            });
        }

        /// <summary>
        /// 获取信息数量
        /// </summary>
        /// <param name="linqWhere"></param>
        /// <returns></returns>
        public static long GetCount(System.Linq.Expressions.Expression<System.Func<WebInfoLinkConfig, bool>> linqWhere = null)
        {
            // Passes the filter straight to the DAL; a null filter is handed on unchanged.
            return DAL.WebInfoLinkConfigServices.GetCount(linqWhere);
        }

        #endregion

        /// <summary>
        /// 前端表单配置
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public static UIContextBase.FormValidator GetCreatFormValidator(long webId, string groupName)
        {
            //获取真实web信息
            var realWebId = WebInfoManager.GetRealChannelTypeWebId(webId);
            // realWebId is resolved on every call, outside the cache, yet the cache key uses webId
            // and groupName. A built validator therefore stays tied to the webId it was requested
            // for until RemoveCache.
            return CacheHelper.GetOrSet(Command + "_GetCacheGetFormValidator_" + webId + "_" + groupName, () =>
            {
                // Every generated form starts with the channel select, with the same rule as in
                // GetFormValidator.
                var ret = UIContextBase.SimpleFormValidator("基本信息", Command + "_GetCacheGetFormValidator_" + webId + "_" + groupName)
                       .SetGroup(groupName)
                       .AddFormValidatorItem(op =>
                       {
                           op.Creat("所属栏目", "LinkChannelId", Enum.DoNetControl.SelectChannel).SetDefaultValue("").SetParam(BLL.WebInfoLinkChannelManager.GetDictionaryList()).SetOnShow("请选择所属栏目", "请选择所属栏目", "请选择所属栏目").SetInputValidator(new InputValidator(Enum.FormValidType.Length, "1", int.MaxValue + "", "请选择所属栏目"));
                       });

                // The resolved realWebId is used as the channel id, so the visible records of the
                // channel whose id equals it supply the remaining fields, in Pid order.
                var list = GetCacheList(realWebId);
                if (list != null)
                {
                    foreach (var li in list)
                    {
                        ret.AddFormValidatorItem(op =>
                        {
                            // A blank OnShow falls back to the title followed by 是必填项. A field
                            // titled 电话 with no prompt shows "电话是必填项", and that text is also its
                            // required message when IsRequired is true.
                            var OnShow = string.IsNullOrWhiteSpace(li.OnShow) ? li.Title + "是必填项" : li.OnShow;
                            // The Param text may hold the placeholders {realWebId} and {webId}.
                            // For example, Param "cid={realWebId}", with webId 7 resolving to
                            // realWebId 3, becomes "cid=3". The length-error text falls back to
                            // the prompt above, so a refusal always has a message.
                            op.Creat(li.Title, li.Name, li.DoNetControl).SetParam((li.Param ?? "").Replace("{realWebId}", realWebId + "").Replace("{webId}", webId + "")).SetDefaultValue(li.DefaultValue).SetDisable(li.IsDisabled).SetDisplay(li.IsDisplay).SetOnShow(OnShow, OnShow, li.IsRequired ? OnShow : "").SetInputValidator(new InputValidator(li.FormValidType, li.MinLength + "", li.MaxLength + "", string.IsNullOrWhiteSpace(li.LengthError) ? OnShow : li.LengthError));
                            // A non-zero ValidList adds a regex check for that one rule, with
                            // ValidError as its message; Insert and Update make sure that message
                            // is not blank.
                            if (li.ValidList != 0)
                            {
                                op.SetRegexValidator(new RegexValidator(new[] { li.ValidList }, li.ValidError, Enum.RegexValidatorCompareType.ThroughRegex, Enum.RegexValidatorParam.Name));
                            }
                        });
                    }
                }
                // The finished validator is what gets cached and returned.
                return ret;
            });
        }
    }
}
