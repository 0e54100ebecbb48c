/*
 * Runs jobs the host triggers against the shared test database. It copies a site's per-site
 * channels and links, and its shared links, to a new site, converting simplified text to
 * traditional. It moves link files from old paths into the upload root and collects the log
 * categories. Helpers create the sites and files, and each file holds its own URL as content, so a
 * moved file can be traced back to its source.
 */
using System;
using System.IO;
using System.Linq;
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Xunit;

namespace Lanravia.Tests
{
    /// <summary>
    /// Jobs the host system starts: site copy, upload-root change, log categories.
    /// </summary>
    public class HostJobTests
    {
        public HostJobTests() { TestDatabase.Use(); }

        /// <summary>
        /// Inserts a site with the given language and copy choice. The insert must answer above 0,
        /// and callers then use the site's filled-in ID.
        /// </summary>
        private static WebInfo Site(string language, CopyWebType copy = CopyWebType.不复制)
        {
            var site = new WebInfo { Name = "site " + language, Language = language, CopyWebType = copy };
            Assert.True(WebInfoServices.Insert(site) > 0);
            return site;
        }

        /// <summary>
        /// Writes a file under the test folder at the URL's path, with the URL as its content. It
        /// returns the URL so the call can sit inline as a field value.
        /// </summary>
        private static string File(string url)
        {
            var path = Path.Combine(TestDatabase.Folder, url.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, url);
            return url;
        }

        [Fact]
        public void SiteCopyCopiesChannelsAndLinksForMobileAndAllOnly()
        {
            // The source site is zh-CN. A target with the default 不复制 choice gets no channel,
            // while a target with All gets one new channel.
            var oldSite = Site("zh-CN");
            var channel = new LinkChannel { WebInfoId = oldSite.ID, Title = "友情链接", Comment = "说明" };
            LinkChannelServices.Insert(channel);
            LinkServices.Insert(new Link { LinkChannelId = channel.ID, title = "简体中文链接", comment = "简体说明" });

            var none = Site("zh-TW");
            new LinkCopyWebInfo().Copy(none, oldSite);
            Assert.Equal(0, LinkChannelServices.GetCount(m => m.WebInfoId == none.ID));

            var all = Site("zh-TW", CopyWebType.All);
            new LinkCopyWebInfo().Copy(all, oldSite);
            var copied = LinkChannelServices.GetAllList(0, m => m.WebInfoId == all.ID).Single();
            Assert.NotEqual(channel.ID, copied.ID);
            Assert.Equal("友情链接", copied.Title);
            var link = LinkServices.GetAllList(0, m => m.LinkChannelId == copied.ID).Single();
            // Copying to a zh-TW site converts the title and comment to traditional characters,
            // and the original link stays with the old channel.
            Assert.Equal(("簡體中文鏈接", "簡體說明"), (link.title, link.comment));
            Assert.Equal(1, LinkServices.GetCount(m => m.LinkChannelId == channel.ID));
        }

        [Fact]
        public void SharedLinksAreCopiedWithConvertedTextAndSharedChannel()
        {
            var oldSite = Site("zh-CN");
            var channel = new WebInfoLinkChannel { Title = "shared copy" };
            WebInfoLinkChannelServices.Insert(channel);
            WebInfoLinkServices.Insert(new WebInfoLink { WebInfoId = oldSite.ID, LinkChannelId = channel.ID, Title = "简体中文链接", Comment = "简体说明" });

            var newSite = Site("zh-TW", CopyWebType.All);
            // Shared links are copied to the new site but still point at the same shared channel.
            new WebInfoLinkCopyWebInfo().Copy(newSite, oldSite);
            var link = WebInfoLinkServices.GetAllList(0, m => m.WebInfoId == newSite.ID).Single();
            Assert.Equal(channel.ID, link.LinkChannelId);
            Assert.Equal(("簡體中文鏈接", "簡體說明"), (link.Title, link.Comment));
        }

        [Fact]
        public void UploadRootChangeCopiesLinkFiles()
        {
            var site = Site("zh-CN");
            var channel = new LinkChannel { WebInfoId = site.ID, Title = "upload" };
            LinkChannelServices.Insert(channel);
            // a.png and b.png exist on disk, image already lies under /upload and must stay, and
            // missing.png has no file, so it keeps its path.
            var link = new Link
            {
                LinkChannelId = channel.ID,
                img = File("/old/a.png"),
                image = File("/upload/kept.png"),
                comment = "<p><img src=\"" + File("/old/b.png") + "\"/><img alt='x' src='/old/missing.png'></p>"
            };
            LinkServices.Insert(link);

            var (success, fail) = new ChannelLinkUploadFileChange().Change();
            // Moved files go to /upload/, then the link-icon type, then the link id, keeping the
            // file name. For example, /old/a.png ends as that folder plus a.png.
            var root = "/upload/" + UploadType.网站链接图标 + "/" + link.ID + "/";
            var saved = LinkServices.GetModelbyId(link.ID);
            Assert.Equal(root + "a.png", saved.img);
            Assert.Equal("/upload/kept.png", saved.image);
            Assert.Equal("<p><img src=\"" + root + "b.png\"/><img alt='x' src='/old/missing.png'></p>", saved.comment);
            Assert.Equal("/old/a.png", System.IO.File.ReadAllText(Path.Combine(TestDatabase.Folder, root.TrimStart('/'), "a.png")));
            // The counts cover the whole shared database, so only lower bounds are checked: a.png
            // and b.png moved, and missing.png failed.
            Assert.True(success >= 2 && fail >= 1);
        }

        [Fact]
        public void UploadRootChangeKeepsFilesSharedByCopiesAndNeverOverwrites()
        {
            var site = Site("zh-CN");
            var channel = new LinkChannel { WebInfoId = site.ID, Title = "upload shared file" };
            LinkChannelServices.Insert(channel);
            // Both links point at one file, and a file already sits at the second link's target
            // name.
            var first = new Link { LinkChannelId = channel.ID, img = File("/old/shared/e.png") };
            var second = new Link { LinkChannelId = channel.ID, img = "/old/shared/e.png" };
            LinkServices.Insert(first);
            LinkServices.Insert(second);
            var taken = File("/upload/" + UploadType.网站链接图标 + "/" + second.ID + "/e.png");

            new ChannelLinkUploadFileChange().Change();
            var firstPath = LinkServices.GetModelbyId(first.ID).img;
            var secondPath = LinkServices.GetModelbyId(second.ID).img;
            // The taken name gets a _1 suffix, so e.png becomes e_1.png and the existing file is
            // not overwritten.
            Assert.Equal("/upload/" + UploadType.网站链接图标 + "/" + second.ID + "/e_1.png", secondPath);
            // Both new paths hold the source content, so the source survived the first link's
            // move.
            foreach (var path in new[] { firstPath, secondPath })
                Assert.Equal("/old/shared/e.png", System.IO.File.ReadAllText(Path.Combine(TestDatabase.Folder, path.TrimStart('/'))));
            // The file that was already there keeps its own content.
            Assert.Equal(taken, System.IO.File.ReadAllText(Path.Combine(TestDatabase.Folder, taken.TrimStart('/'))));
        }

        [Fact]
        public void UploadRootChangeSavesSharedLinkWhoseEarlierFieldMoved()
        {
            var site = Site("zh-CN");
            var channel = new WebInfoLinkChannel { Title = "upload shared" };
            WebInfoLinkChannelServices.Insert(channel);
            // Img and Text1 are image controls and Image is a text box. Image keeps its /old path
            // even though its file exists.
            WebInfoLinkConfigServices.Insert(new WebInfoLinkConfig { LinkChannelId = channel.ID, Name = "Img", DoNetControl = DoNetControl.image });
            WebInfoLinkConfigServices.Insert(new WebInfoLinkConfig { LinkChannelId = channel.ID, Name = "Text1", DoNetControl = DoNetControl.image });
            WebInfoLinkConfigServices.Insert(new WebInfoLinkConfig { LinkChannelId = channel.ID, Name = "Image", DoNetControl = DoNetControl.文本框 });
            // Text1 names no file, and its failure must not stop the link being saved with Img's
            // new path.
            var link = new WebInfoLink { WebInfoId = site.ID, LinkChannelId = channel.ID, Img = File("/old/c.png"), Text1 = "/old/gone.png", Image = File("/old/d.png") };
            WebInfoLinkServices.Insert(link);

            var (success, fail) = new WebInfoLinkUploadFileChange().Change();
            var saved = WebInfoLinkServices.GetModelbyId(link.ID);
            Assert.Equal("/upload/" + UploadType.网站链接图标 + "/" + link.ID + "/c.png", saved.Img);
            Assert.Equal("/old/gone.png", saved.Text1);
            Assert.Equal("/old/d.png", saved.Image);
            Assert.True(success >= 1 && fail >= 1);
        }

        [Fact]
        public void LogTypesRegisterTheirCategories()
        {
            // Creates every non-interface IPermissionsLogType in the module's assembly and maps
            // each category name to its key. A duplicate name would make ToDictionary throw, and
            // five categories are expected.
            var categories = typeof(IPermissionsLogType).Assembly.GetTypes()
                .Where(t => typeof(IPermissionsLogType).IsAssignableFrom(t) && !t.IsInterface)
                .SelectMany(t => ((IPermissionsLogType)Activator.CreateInstance(t)).RegistTo())
                .ToDictionary(m => m.Value, m => m.Key);
            Assert.Equal(5, categories.Count);
            Assert.Equal("LinkList", categories["链接管理"]);
            Assert.Equal("LinkChannelList", categories["链接栏目管理"]);
            Assert.Equal("WebInfoLinkList", categories["通用链接管理"]);
            Assert.Equal("WebInfoLinkChannelList", categories["通用链接栏目管理"]);
            Assert.Equal("WebInfoLinkConfig", categories["通用链接栏目设置信息"]);
        }
    }
}
