/*
 * Converts upload-field values in link records: each WebInfoLink is matched against the
 * WebInfoLinkConfig fields whose control type has an entry in GetChangeControlFunction, and each
 * field value goes through ChangeDotNetControl. Links with at least one successful conversion are
 * saved in one batch. FileUpload.GetRootUrl() runs before any conversion, and Change returns the
 * counts of field conversions that succeeded and failed.
 */
#region //相关引用
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.UploadHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

#endregion

namespace Lanravia.BLL
{
    /// <summary>
    /// 图片地址换根目录
    /// </summary>
    public class WebInfoLinkUploadFileChange : UploadFileChange
    {
        #region --Change--
        public override (long countSuccess, long countFail) Change()
        {
            long i1 = 0;
            long i2 = 0;

            //获取基础网址
            FileUpload.GetRootUrl();

            IList<WebInfoLink> ls = WebInfoLinkManager.GetAllList();
            if (ls != null && ls.Count > 0)
            {
                //筛选指定单元格配置
                var changeList = GetChangeControlFunction().Keys;
                IList<WebInfoLinkConfig> wuaList = WebInfoLinkConfigManager.GetAllList(0,
                        li => changeList.Contains(li.DoNetControl));
                List<WebInfoLink> checkList = new List<WebInfoLink>();
                foreach (WebInfoLink wac in ls)
                {
                    bool change = false;
                    foreach (var wuaItem in wuaList)
                    {
                        // A config field applies only to links in its own channel.
                        if (wuaItem.LinkChannelId != wac.LinkChannelId)
                        {
                            continue;
                        }

                        var (success, result) = ChangeDotNetControl(wuaItem.DoNetControl, wac.Get(wuaItem.Name, ""), wac.ID);
                        // The link is saved when any of its fields was copied, whatever the later fields do.
                        change |= success;
                        // The returned value is written back even when the conversion failed.
                        wac.Set(wuaItem.Name, result);

                        if (success)
                        {
                            // Counts are per field, not per link: a link with three matching
                            // fields, two of them succeeding, adds 2 successes and 1 failure and
                            // is still saved.
                            i1 = i1 + 1;
                        }
                        else
                        {
                            i2 = i2 + 1;
                        }
                    }
                    if (change)
                    {
                        checkList.Add(wac);
                    }
                }
                //更新
                if (checkList.Count > 0)
                {
                    WebInfoLinkServices.UpdateList(checkList);
                }
            }

            return (i1, i2);
        }
        #endregion
    }
}
