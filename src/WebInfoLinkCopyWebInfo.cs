/*
 * Copies one site's WebInfoLink rows to another site, converting titles and descriptions to the
 * new site's language.
 */
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Models;
using System.Collections.Generic;

namespace Lanravia
{
    public class WebInfoLinkCopyWebInfo : ICopyWebInfo
    {
        public override void Copy(WebInfo newWebInfo, WebInfo oldWebInfo)
        {
            // Used only as a gate: if there are no link channels at all, nothing is copied.
            var linkChannelList = WebInfoLinkChannelManager.GetAllList(0, li => true);
            if (linkChannelList != null && linkChannelList.Count > 0)
            {
                //处理链接
                var linkInfoList = WebInfoLinkManager.GetAllList(0, li => li.WebInfoId == oldWebInfo.ID);
                if (linkInfoList != null && linkInfoList.Count > 0)
                {
                    //复制数据
                    var linkModelList = new List<WebInfoLink>();
                    foreach (var li in linkInfoList)
                    {
                        // Builds a new WebInfoLink from the source row rather than altering the
                        // loaded one.
                        var link = li.CopyToModel(new WebInfoLink());
                        link.Title = WebInfoManager.ConvertToLanguageString(newWebInfo.Language, link.Title);
                        link.Comment = WebInfoManager.ConvertToLanguageString(newWebInfo.Language, link.Comment);
                        // Both the ID and the navigation point at the new site, so the inserted
                        // rows belong to it.
                        link.WebInfoId = newWebInfo.ID;
                        link.WebInfo = newWebInfo;
                        linkModelList.Add(link);
                    }
                    // All copies are inserted in one batch, and the result is not checked.
                    WebInfoLinkServices.InsertList(linkModelList);
                }
            }
        }
    }
}
