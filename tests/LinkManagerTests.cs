/*
 * Exercises per-site links and link channels against one shared test database, asserting both the
 * result code of each call and what is stored or cached afterwards. Each test builds its own
 * distinctly titled channels through the Channel and Add helpers, which fail the test when a write
 * is refused. Site scoping is checked by calling the managers with a foreign site id, either site
 * + 1000 or a second site from Sites.WithOther that is removed after the test. Channel counts are
 * read from the stored Count field, so every write's recount is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Xunit;

namespace Lanravia.Tests
{
    internal static class Sites
    {
        public static long Default()
        {
            // Site ids come back as the string keys of the site dictionary, so the first key is
            // parsed; with no site at all First throws, which is why TestDatabase.Use has to run
            // before this.
            return long.Parse(WebInfoManager.GetWebInfoList().Keys.First());
        }

        /// <summary>
        /// Runs the test with a second site, then deletes it (its rows cascade) so that the other
        /// tests still see one site.
        /// </summary>
        public static void WithOther(Action<long> test)
        {
            var other = new WebInfo { Name = "other", Language = "en" };
            // The insert must report a positive result; the test then reads other.ID, which it
            // relies on the insert to have filled.
            Assert.True(WebInfoServices.Insert(other) > 0);
            // The delete sits in finally so that a failing assertion inside test still removes the
            // second site before the next test runs.
            try { test(other.ID); }
            finally { WebInfoServices.DeleteList(m => m.ID == other.ID); }
        }
    }

    /// <summary>Per-site links and channels (LinkManager, LinkChannelManager).</summary>
    public class LinkManagerTests
    {
        /// <summary>
        /// Id of the default site; most tests write here and pass site + 1000 as an id that does
        /// not match their rows.
        /// </summary>
        private readonly long site;

        public LinkManagerTests()
        {
            // xUnit builds a new instance for every test, so this runs each time, but Use prepares
            // the database only on its first call; it must come before Sites.Default, which reads
            // a site from that database.
            TestDatabase.Use();
            site = Sites.Default();
        }

        /// <summary>
        /// Creates a channel on the given site and fails the test with the manager's message if the
        /// insert is refused; the default 文字链接 display needs no image fields.
        /// </summary>
        private static LinkChannel Channel(long webId, string title, LinkChannelDisplay display = LinkChannelDisplay.文字链接)
        {
            var r = LinkChannelManager.Insert(new LinkChannel { WebInfoId = webId, Title = title, LinkChannelDisplay = display });
            Assert.True(r.success, r.showMessage);
            return (LinkChannel)r.content;
        }

        /// <summary>
        /// The link is inserted under the channel's own site id, so a link in another site's
        /// channel belongs to that site; pid sets front-end order and status false hides it.
        /// </summary>
        private Link Add(LinkChannel channel, string title, long pid = 0, bool status = true, string img = "", string image = "")
        {
            var r = LinkManager.Insert(new Link { LinkChannelId = channel.ID, title = title, pid = pid, Status = status, img = img, image = image }, channel.WebInfoId);
            Assert.True(r.success, r.showMessage);
            return (Link)r.content;
        }

        /// <summary>
        /// Reads the channel's stored Count rather than counting rows, so a test sees whether a
        /// write recounted the channel.
        /// </summary>
        private static long Count(long channelId)
        {
            return LinkChannelManager.GetModelbyId(channelId).Count;
        }

        [Fact]
        public void InsertRequiresTheFieldsOfTheChannelDisplayType()
        {
            var twoImages = Channel(site, "ins-two", LinkChannelDisplay.双图);
            // A 双图 channel needs both img and image: with only img the insert fails with exactly
            // this message.
            var r = LinkManager.Insert(new Link { LinkChannelId = twoImages.ID, title = "t", img = "a.png" }, site);
            Assert.False(r.success);
            Assert.Equal("请上传图片二", r.showMessage);
            r = LinkManager.Insert(new Link { LinkChannelId = twoImages.ID, title = "t", img = "a.png", image = "b.png" }, site);
            // Once image is added the insert passes with code 1002, image is stored, and the count
            // of 1 shows the refused insert added nothing.
            Assert.True(r.success);
            Assert.Equal(1002, r.code);
            Assert.Equal("b.png", LinkManager.GetModelbyId(((Link)r.content).ID).image);
            Assert.Equal(1, Count(twoImages.ID));

            // a text link needs no image
            var text = Channel(site, "ins-text");
            Assert.True(LinkManager.Insert(new Link { LinkChannelId = text.ID, title = "t" }, site).success);
        }

        [Fact]
        public void UpdateCopiesOnlyTheNewChannelsFieldsAndRecountsBothChannels()
        {
            // The link starts in a 单图和标题 channel with img and url set, then is moved to a 标题描述
            // channel.
            var withImage = Channel(site, "upd-image", LinkChannelDisplay.单图和标题);
            var described = Channel(site, "upd-described", LinkChannelDisplay.标题描述);
            var link = (Link)LinkManager.Insert(new Link { LinkChannelId = withImage.ID, title = "a", img = "a.png", url = "http://u" }, site).content;

            var edit = new Link { ID = link.ID, LinkChannelId = described.ID, title = "b", comment = "c", img = "", url = "", Status = true };
            // Under a site id other than the link's, Update returns 2002 instead of succeeding.
            Assert.Equal(2002, LinkManager.Update(edit, site + 1000).code);
            var r = LinkManager.Update(edit, site);
            Assert.True(r.success, r.showMessage);

            // After the move, title and comment come from the edit while img and url keep their
            // old values even though the edit blanks them.
            var stored = LinkManager.GetModelbyId(link.ID);
            Assert.Equal(new object[] { described.ID, "b", "c", "a.png", "http://u" },
                new object[] { stored.LinkChannelId, stored.title, stored.comment, stored.img, stored.url });
            // The old channel drops to 0 and the new one holds 1, so both were recounted.
            Assert.Equal(0, Count(withImage.ID));
            Assert.Equal(1, Count(described.ID));
        }

        [Fact]
        public void DeleteByIdLeavesOtherSitesAndRecounts()
        {
            var channel = Channel(site, "del");
            var link = Add(channel, "a");
            // A foreign site id gets 3000 and the link survives.
            var r = LinkManager.DeletebyId(site + 1000, link.ID);
            Assert.Equal(3000, r.code);
            Assert.NotNull(LinkManager.GetModelbyId(link.ID));

            // Only the owning site deletes it, with 3002, and the channel count returns to 0.
            r = LinkManager.DeletebyId(site, link.ID);
            Assert.Equal(3002, r.code);
            Assert.Null(LinkManager.GetModelbyId(link.ID));
            Assert.Equal(0, Count(channel.ID));
        }

        [Fact]
        public void DeleteListDropsIdsOfAnotherSite()
        {
            Sites.WithOther(otherSite =>
            {
                var channel = Channel(site, "del-list");
                var a = Add(channel, "a");
                var b = Add(channel, "b");
                // The foreign channel may reuse the title "del-list" because channel titles are
                // unique only within a site.
                var foreign = Add(Channel(otherSite, "del-list"), "o");

                // A list holding only another site's id deletes nothing and returns 4001.
                Assert.Equal(4001, LinkManager.DeleteList(site, new List<long> { foreign.ID }).code);
                // In a mixed list the foreign id is dropped and only a is deleted, code 4004,
                // leaving b and a count of 1.
                var r = LinkManager.DeleteList(site, new List<long> { a.ID, foreign.ID });
                Assert.Equal(4004, r.code);
                Assert.Null(LinkManager.GetModelbyId(a.ID));
                Assert.NotNull(LinkManager.GetModelbyId(b.ID));
                Assert.NotNull(LinkManager.GetModelbyId(foreign.ID));
                Assert.Equal(1, Count(channel.ID));
            });
        }

        [Fact]
        public void CopyListCopiesOnlyThisSitesLinks()
        {
            Sites.WithOther(otherSite =>
            {
                var channel = Channel(site, "copy", LinkChannelDisplay.单图和标题);
                var a = Add(channel, "a", pid: 3, img: "a.png");
                var otherChannel = Channel(otherSite, "copy");
                var foreign = Add(otherChannel, "o");

                // Copying only a foreign id returns 5002; the mixed list below copies a alone, and
                // the other site's channel keeps its single link.
                Assert.Equal(5002, LinkManager.CopyList(site, new List<long> { foreign.ID }).code);
                var r = LinkManager.CopyList(site, new List<long> { a.ID, foreign.ID });
                Assert.Equal(5003, r.code);
                // Ordered by ID, the copy follows the original: a new ID with the same title, pid
                // 3 and img.
                var copies = LinkManager.GetAllList(0, m => m.LinkChannelId == channel.ID, m => m.ID);
                Assert.Equal(2, copies.Count);
                Assert.NotEqual(a.ID, copies[1].ID);
                Assert.Equal(new object[] { "a", 3L, "a.png" }, new object[] { copies[1].title, copies[1].pid, copies[1].img });
                Assert.Equal(1, LinkManager.GetCount(m => m.LinkChannelId == otherChannel.ID));
            });
        }

        [Fact]
        public void ChannelInsertKeepsTitlesUniqueWithinASite()
        {
            var first = Channel(site, "same");
            Assert.Equal("same", LinkChannelManager.GetModelbyId(first.ID).Title);
            // A second channel with the same title in the same site is refused with 1001 and this
            // message, while the second site accepts it.
            var r = LinkChannelManager.Insert(new LinkChannel { WebInfoId = site, Title = "same" });
            Assert.Equal(1001, r.code);
            Assert.Equal("该分类名称已存在！", r.showMessage);
            Sites.WithOther(otherSite => Assert.True(LinkChannelManager.Insert(new LinkChannel { WebInfoId = otherSite, Title = "same" }).success));
        }

        [Fact]
        public void ChannelUpdateChangesFormFieldsAndRefreshesTheCache()
        {
            var channel = Channel(site, "chan-upd");
            Channel(site, "chan-taken");
            Add(channel, "a");
            // The link makes the channel count 1, and the cached channel starts with the default
            // 文字链接 display.
            Assert.Equal(LinkChannelDisplay.文字链接, LinkChannelManager.GetModelbyCacheId(channel.ID).LinkChannelDisplay);

            var edit = new LinkChannel { ID = channel.ID, WebInfoId = site, Title = "chan-taken", LinkChannelDisplay = LinkChannelDisplay.双图 };
            // Renaming to a title another channel of the site holds returns 2001.
            Assert.Equal(2001, LinkChannelManager.Update(edit).code);
            edit.Title = "chan-upd";
            // Keeping its own title passes, so the duplicate check skips the channel being edited.
            Assert.True(LinkChannelManager.Update(edit).success);
            edit.Title = "chan-renamed";
            var r = LinkChannelManager.Update(edit);
            // A real rename returns 2003.
            Assert.Equal(2003, r.code);

            var cached = LinkChannelManager.GetModelbyCacheId(channel.ID);
            // The cache shows the new title and display and still reports a count of 1, so the
            // update kept Count.
            Assert.Equal(new object[] { "chan-renamed", LinkChannelDisplay.双图, 1L }, new object[] { cached.Title, cached.LinkChannelDisplay, cached.Count });
            // The site's id-to-title dictionary, keyed by the id as a string, is refreshed as
            // well.
            Assert.Equal("chan-renamed", LinkChannelManager.GetDictionaryList(site)[channel.ID.ToString()]);
            // the link form follows the new display type
            Assert.Contains(LinkManager.GetFormValidator(site, channel.ID).formValidatorArray, m => m.name == "image");
        }

        [Fact]
        public void ChannelDeleteTakesItsLinks()
        {
            var channel = Channel(site, "chan-del");
            var link = Add(channel, "a");
            // Deleting the channel with 3002 takes its link with it.
            Assert.Equal(3002, LinkChannelManager.DeletebyId(channel.ID).code);
            Assert.Null(LinkChannelManager.GetModelbyId(channel.ID));
            Assert.Null(LinkManager.GetModelbyId(link.ID));
            // A second delete of the same id finds nothing and returns 3000.
            Assert.Equal(3000, LinkChannelManager.DeletebyId(channel.ID).code);
        }

        [Fact]
        public void ChannelDeleteListDropsIdsOfAnotherSite()
        {
            Sites.WithOther(otherSite =>
            {
                var a = Channel(site, "chan-dl-a");
                var b = Channel(site, "chan-dl-b");
                var foreign = Channel(otherSite, "chan-dl-o");
                // Channels follow the same site filter as links: a foreign id alone returns 4001,
                // and a mixed list deletes only a with 4004.
                Assert.Equal(4001, LinkChannelManager.DeleteList(site, new List<long> { foreign.ID }).code);
                Assert.Equal(4004, LinkChannelManager.DeleteList(site, new List<long> { a.ID, foreign.ID }).code);
                Assert.Null(LinkChannelManager.GetModelbyId(a.ID));
                Assert.NotNull(LinkChannelManager.GetModelbyId(b.ID));
                Assert.NotNull(LinkChannelManager.GetModelbyId(foreign.ID));
                // The deleted channel also leaves the site's dictionary.
                Assert.False(LinkChannelManager.GetDictionaryList(site).ContainsKey(a.ID.ToString()));
            });
        }

        [Fact]
        public void UpdateCountRecountsListedOrAllChannels()
        {
            var a = Channel(site, "count-a");
            var b = Channel(site, "count-b");
            // LinkServices.InsertList writes rows directly and leaves channel counts alone, as b's
            // 0 below shows, until UpdateCount runs.
            LinkServices.InsertList(new List<Link> { new Link { LinkChannelId = a.ID }, new Link { LinkChannelId = a.ID }, new Link { LinkChannelId = b.ID } });
            // With a list only the listed channels are recounted: a becomes 2 while b still shows
            // 0.
            Assert.True(LinkChannelManager.UpdateCount(new List<long> { a.ID }).success);
            Assert.Equal(new[] { 2L, 0L }, new[] { Count(a.ID), Count(b.ID) });
            // With no argument every channel is recounted, so b now shows its one link.
            LinkChannelManager.UpdateCount();
            Assert.Equal(1, Count(b.ID));

            // Shared channels follow the same rule: recounting the listed one gives 2, and after
            // its rows are deleted directly a full recount brings it back to 0.
            var shared = (WebInfoLinkChannel)WebInfoLinkChannelManager.Insert(new WebInfoLinkChannel { Title = "count-shared" }).content;
            WebInfoLinkServices.InsertList(new List<WebInfoLink> { new WebInfoLink { WebInfoId = site, LinkChannelId = shared.ID }, new WebInfoLink { WebInfoId = site, LinkChannelId = shared.ID } });
            WebInfoLinkChannelManager.UpdateCount(new List<long> { shared.ID });
            Assert.Equal(2, WebInfoLinkChannelManager.GetModelbyId(shared.ID).Count);
            WebInfoLinkServices.DeleteList(m => m.LinkChannelId == shared.ID);
            WebInfoLinkChannelManager.UpdateCount();
            Assert.Equal(0, WebInfoLinkChannelManager.GetModelbyId(shared.ID).Count);
        }

        [Fact]
        public void FrontEndListShowsVisibleLinksInOrderAndFollowsWrites()
        {
            var channel = Channel(site, "front");
            Add(channel, "second", pid: 2);
            Add(channel, "first", pid: 1);
            Add(channel, "hidden", pid: 0, status: false);
            // Only visible links are listed, in ascending pid order; the hidden link has the
            // lowest pid but is left out, and GetModelbyChannelId returns the first entry.
            Assert.Equal(new[] { "first", "second" }, LinkManager.GetListbyChannelId(channel.ID).Select(m => m.title));
            Assert.Equal("first", LinkManager.GetModelbyChannelId(channel.ID).title);

            var top = Add(channel, "top", pid: 0);
            // A new link with pid 0 becomes the first entry at once, so the front-end result
            // follows the insert.
            Assert.Equal("top", LinkManager.GetModelbyChannelId(channel.ID).title);
            LinkManager.DeletebyId(site, top.ID);
            Assert.Equal(new[] { "first", "second" }, LinkManager.GetListbyChannelId(channel.ID).Select(m => m.title));
            // Deleting it restores the earlier list, and a channel with no links gives null.
            Assert.Null(LinkManager.GetModelbyChannelId(Channel(site, "front-empty").ID));
        }
    }
}
