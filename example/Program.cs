/*
 * Runs the host's steps in order against the program's database. It takes the first listed site as
 * the source, inserts a new site, and passes the new and source sites to each copy implementation,
 * then prints what the new site now owns. It then runs each upload-root change and prints its
 * counts, and lists the categories of every concrete IPermissionsLogType in the assembly. Last, it
 * reads the source site's first channel and the first shared channel the way the front end does.
 */
using Lanravia;
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Models;
using System;
using System.Linq;

namespace Lanravia.Example
{
    /// <summary>
    /// Does the host system's part for the jobs it starts, on the program's database:
    /// a site copy, an upload-root change, the log categories and the front-end reads.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var sites = WebInfoManager.GetWebInfoList();
            // The source is the site under the first key of the list; First throws when the list
            // is empty, and long.Parse throws when that key is not a whole number.
            var oldSite = WebInfoManager.GetModelbyCacheId(long.Parse(sites.Keys.First()));

            // a new site, traditional Chinese, copying everything from the default site
            var newSite = new WebInfo { Name = "繁體站點", Language = "zh-TW", CopyWebType = Enum.CopyWebType.All };
            // Insert returns the new ID, or -1 on failure; that return value is not checked, and
            // the ID printed next is read back from the model.
            WebInfoServices.Insert(newSite);
            Console.WriteLine($"site {newSite.ID} ({newSite.Language}) copied from site {oldSite.ID}");
            foreach (var copy in new ICopyWebInfo[] { new LinkCopyWebInfo(), new WebInfoLinkCopyWebInfo() })
                copy.Copy(newSite, oldSite);
            foreach (var channel in LinkChannelManager.GetAllList(0, m => m.WebInfoId == newSite.ID))
                Console.WriteLine($"  channel {channel.ID} {channel.Title}: {string.Join(", ", LinkManager.GetAllList(0, m => m.LinkChannelId == channel.ID).Select(m => m.title))}");
            foreach (var link in WebInfoLinkManager.GetAllList(0, m => m.WebInfoId == newSite.ID))
                Console.WriteLine($"  shared link {link.ID} in channel {link.LinkChannelId}: {link.Title}");

            // the upload root changed
            foreach (var change in new UploadFileChange[] { new ChannelLinkUploadFileChange(), new WebInfoLinkUploadFileChange() })
            {
                // Change returns a pair of counts, deconstructed here into successes and failures.
                var (success, fail) = change.Change();
                Console.WriteLine($"{change.GetType().Name}: {success} copied, {fail} failed");
            }

            // the log viewer lists its categories
            foreach (var type in typeof(IPermissionsLogType).Assembly.GetTypes().Where(t => typeof(IPermissionsLogType).IsAssignableFrom(t) && !t.IsAbstract))
                foreach (var category in ((IPermissionsLogType)Activator.CreateInstance(type)).RegistTo())
                    Console.WriteLine($"log {type.Name}: {category.Key} = {category.Value}");

            // front-end reads of the default site's first channels
            var linkChannel = LinkChannelManager.GetAllList(1, m => m.WebInfoId == oldSite.ID, m => m.ID).FirstOrDefault();
            if (linkChannel != null)
                Console.WriteLine($"front end, channel {linkChannel.ID}: {string.Join(", ", LinkManager.GetListbyChannelId(linkChannel.ID).Select(m => m.title))}; first: {LinkManager.GetModelbyChannelId(linkChannel.ID)?.title}");
            // Unlike the channel query above, this one has no site filter, so it takes the first
            // shared channel by ID regardless of site.
            var sharedChannel = WebInfoLinkChannelManager.GetAllList(1, null, m => m.ID).FirstOrDefault();
            if (sharedChannel != null)
                Console.WriteLine($"front end, shared channel {sharedChannel.ID}: {string.Join(", ", WebInfoLinkManager.GetListbyChannelId(oldSite.ID, sharedChannel.ID).Select(m => m.Title))}; first: {WebInfoLinkManager.GetModelbyChannelId(oldSite.ID, sharedChannel.ID)?.Title}");
        }
    }
}
