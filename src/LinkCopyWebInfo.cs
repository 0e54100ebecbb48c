/*
 * Copies a site's link channels and their links onto a new site when the copy type is Mobile or
 * All. Each old channel is inserted as a new channel first, and the old-to-new mapping is then
 * used to re-point the copied links before they are saved in one batch.
 */
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 会话链接复制
    /// </summary>
    public class LinkCopyWebInfo : ICopyWebInfo
    {
        /// <summary>
        /// 复制数据
        /// </summary>
        /// <param name="newWebInfo">新数据</param>
        /// <param name="oldWebInfo">老数据</param>
        public override void Copy(WebInfo newWebInfo, WebInfo oldWebInfo)
        {
            // For any other copy type, no channels or links are copied.
            if (newWebInfo.CopyWebType == Enum.CopyWebType.Mobile || newWebInfo.CopyWebType == Enum.CopyWebType.All)
            {
                var oldLinkChannels = BLL.LinkChannelManager.GetAllList(0, m => m.WebInfoId == oldWebInfo.ID);
                if (oldLinkChannels != null && oldLinkChannels.Count > 0)
                {
                    // Keyed by the old channel's ID, with the new channel as Key and the old one
                    // as Value. A channel is added only when its insert returns a value above
                    // zero.
                    Dictionary<long, KeyValuePair<LinkChannel, LinkChannel>> linkchannels = new Dictionary<long, KeyValuePair<LinkChannel, LinkChannel>>();
                    foreach (var item in oldLinkChannels)
                    {
                        var newLinkChannel = item.CopyToModel(new LinkChannel());
                        newLinkChannel.WebInfoId = newWebInfo.ID;
                        newLinkChannel.WebInfo = newWebInfo;
                        if (DAL.LinkChannelServices.Insert(newLinkChannel) > 0)
                        {
                            linkchannels.Add(item.ID, new KeyValuePair<LinkChannel, LinkChannel>(newLinkChannel, item));
                        }
                    }
                    // Links are selected by their channel's site, so they come from the old site.
                    var links = BLL.LinkManager.GetAllList(0, li => li.LinkChannel.WebInfoId == oldWebInfo.ID);
                    if (links != null && links.Count > 0)
                    {
                        List<Link> list = new List<Link>();
                        foreach (var item in links)
                        {
                            // A link whose channel is missing from the map is skipped, for example
                            // when that channel's insert failed.
                            if (linkchannels.ContainsKey(item.LinkChannelId))
                            {
                                var newLink = item.CopyToModel(new Link());
                                // The title and comment are converted to the new site's language;
                                // other fields are copied unchanged.
                                newLink.title = WebInfoManager.ConvertToLanguageString(newWebInfo.Language, newLink.title);
                                newLink.comment = WebInfoManager.ConvertToLanguageString(newWebInfo.Language, newLink.comment);
                                // The ID comes from the new channel object stored in the map.
                                newLink.LinkChannelId = linkchannels[item.LinkChannelId].Key.ID;
                                newLink.LinkChannel = linkchannels[item.LinkChannelId].Key;
                                list.Add(newLink);
                            }
                        }
                        // The whole list is saved in one call, even if no link matched.
                        DAL.LinkServices.InsertList(list);
                    }
                }
            }
        }
    }
}
