/*
 * Exercises shared links, the shared channels they sit in, and the per-channel field settings that
 * decide which link fields are validated and copied. Channels carry no site, so links from several
 * sites can share one channel, while each link call is still scoped by a site id, checked with
 * site + 1000 or a second site from Sites.WithOther. Front-end order comes from SortTime, newest
 * first, so links are added with explicit times offset from T. Field settings are created through
 * Field, and their effect is read back from inserts, updates and the generated form validators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;
using Xunit;

namespace Lanravia.Tests
{
    /// <summary>Shared links, shared channels and their field settings.</summary>
    public class WebInfoLinkManagerTests
    {
        /// <summary>
        /// A fixed base time lets SortTime values be compared exactly; tests offset it by whole
        /// seconds.
        /// </summary>
        private static readonly DateTime T = new DateTime(2020, 1, 1, 12, 0, 0);
        private readonly long site;

        public WebInfoLinkManagerTests()
        {
            TestDatabase.Use();
            site = Sites.Default();
        }

        /// <summary>
        /// Creates a shared channel: no site id is passed, and its title must not match any other
        /// channel's.
        /// </summary>
        private static WebInfoLinkChannel Channel(string title)
        {
            var r = WebInfoLinkChannelManager.Insert(new WebInfoLinkChannel { Title = title });
            Assert.True(r.success, r.showMessage);
            return (WebInfoLinkChannel)r.content;
        }

        /// <summary>
        /// Every setting made here validates length from 0 to 20 characters, so a 21-character
        /// value fails it; the regex rule defaults to 无 with no error text.
        /// </summary>
        private static ResultModel Field(long channelId, string name, string title, bool required = false, RegexEnum regex = RegexEnum.无, string regexError = "")
        {
            return WebInfoLinkConfigManager.Insert(new WebInfoLinkConfig
            {
                LinkChannelId = channelId, Name = name, Title = title, IsRequired = required,
                FormValidType = FormValidType.Length, MinLength = "0", MaxLength = "20", ValidList = regex, ValidError = regexError,
            });
        }

        /// <summary>
        /// Adds a link to the given site with an explicit SortTime, so front-end order and moves
        /// are predictable.
        /// </summary>
        private static WebInfoLink Add(long webId, long channelId, string title, DateTime sortTime, bool status = true)
        {
            var r = WebInfoLinkManager.Insert(new WebInfoLink { WebInfoId = webId, LinkChannelId = channelId, Title = title, SortTime = sortTime, Status = status });
            Assert.True(r.success, r.showMessage);
            return (WebInfoLink)r.content;
        }

        /// <summary>
        /// Reads SortTime from the stored row, which MoveOrderBy and ResetOrder change after Add
        /// returned its model.
        /// </summary>
        private static DateTime Sort(WebInfoLink m)
        {
            return WebInfoLinkManager.GetModelbyId(m.ID).SortTime;
        }

        /// <summary>
        /// Stored Count of a shared channel, which includes links of every site.
        /// </summary>
        private static long Count(long channelId)
        {
            return WebInfoLinkChannelManager.GetModelbyId(channelId).Count;
        }

        [Fact]
        public void InsertAndUpdateFollowTheChannelsFieldSettings()
        {
            var channel = Channel("wl-form");
            Assert.True(Field(channel.ID, "Title", "标题", required: true).success);
            // Title is required, and Url must match the 网址 rule, reporting this test's own error
            // text when it fails.
            Assert.True(Field(channel.ID, "Url", "链接", regex: RegexEnum.网址, regexError: "网址不对").success);

            var model = new WebInfoLink { WebInfoId = site, LinkChannelId = channel.ID, Title = "", Img = "keep.png" };
            // An empty title fails as required.
            Assert.Equal("标题是必填项", WebInfoLinkManager.Insert(model).showMessage);
            model.Title = new string('t', 21);
            // A 21-character title, over the MaxLength of 20, fails with the same required
            // message.
            Assert.Equal("标题是必填项", WebInfoLinkManager.Insert(model).showMessage);
            model.Title = "t";
            model.Url = "ftp:x";
            // ftp:x fails the 网址 rule, so the field's own error text is returned.
            Assert.Equal("网址不对", WebInfoLinkManager.Insert(model).showMessage);
            model.Url = "http://a";
            var r = WebInfoLinkManager.Insert(model);
            // With valid values the insert returns 1002 and the count becomes 1, so none of the
            // refused inserts were counted.
            Assert.Equal(1002, r.code);
            Assert.Equal(1, Count(channel.ID));

            // a new field setting reaches the cached form at once
            Assert.True(Field(channel.ID, "Text1", "分组", required: true).success);
            // The insert right after the setting is added is refused for the missing Text1, with a
            // message built from the new field's title.
            Assert.Equal("分组是必填项", WebInfoLinkManager.Insert(new WebInfoLink { WebInfoId = site, LinkChannelId = channel.ID, Title = "t" }).showMessage);

            var edit = new WebInfoLink { ID = model.ID, WebInfoId = site, LinkChannelId = channel.ID, Title = "t2", Url = "http://b", Text1 = "g", Img = "" };
            // Under another site id the update returns 2002.
            Assert.Equal(2002, WebInfoLinkManager.Update(new WebInfoLink { ID = model.ID, WebInfoId = site + 1000, LinkChannelId = channel.ID, Title = "x", Text1 = "g" }).code);
            // The real update returns 2003 and copies Title, Url and Text1, the fields with
            // settings; Img keeps keep.png although the edit blanks it.
            Assert.Equal(2003, WebInfoLinkManager.Update(edit).code);
            var stored = WebInfoLinkManager.GetModelbyId(model.ID);
            Assert.Equal(new[] { "t2", "http://b", "g", "keep.png" }, new[] { stored.Title, stored.Url, stored.Text1, stored.Img });

            // moving to a channel without settings copies the channel only, and recounts both
            var bare = Channel("wl-form-bare");
            // The edit has no Title or Text1 and still passes, because the bare channel has no
            // settings that require them; the stored title stays t2.
            Assert.True(WebInfoLinkManager.Update(new WebInfoLink { ID = model.ID, WebInfoId = site, LinkChannelId = bare.ID }).success);
            stored = WebInfoLinkManager.GetModelbyId(model.ID);
            Assert.Equal(new object[] { bare.ID, "t2" }, new object[] { stored.LinkChannelId, stored.Title });
            // The old channel drops from 1 to 0 and the bare one rises to 1.
            Assert.Equal(new[] { 0L, 1L }, new[] { Count(channel.ID), Count(bare.ID) });
        }

        [Fact]
        public void DeleteByIdLeavesOtherSitesAndRecounts()
        {
            var channel = Channel("wl-del");
            var link = Add(site, channel.ID, "a", T);
            // Another site's id gets 3000 and leaves the link; the owning site deletes it with
            // 3002 and the count falls to 0.
            Assert.Equal(3000, WebInfoLinkManager.DeletebyId(site + 1000, link.ID).code);
            Assert.NotNull(WebInfoLinkManager.GetModelbyId(link.ID));
            Assert.Equal(3002, WebInfoLinkManager.DeletebyId(site, link.ID).code);
            Assert.Null(WebInfoLinkManager.GetModelbyId(link.ID));
            Assert.Equal(0, Count(channel.ID));
        }

        [Fact]
        public void DeleteListDropsIdsOfAnotherSite()
        {
            Sites.WithOther(otherSite =>
            {
                var channel = Channel("wl-del-list");
                var a = Add(site, channel.ID, "a", T);
                var b = Add(site, channel.ID, "b", T);
                // The foreign link goes into the same channel, since channels belong to no site.
                var foreign = Add(otherSite, channel.ID, "o", T);
                // A list of only the foreign id deletes nothing and returns 4001; the mixed list
                // deletes only a with 4004.
                Assert.Equal(4001, WebInfoLinkManager.DeleteList(site, new List<long> { foreign.ID }).code);
                Assert.Equal(4004, WebInfoLinkManager.DeleteList(site, new List<long> { a.ID, foreign.ID }).code);
                // b and the foreign link remain, and the count of 2 includes the other site's
                // link.
                Assert.Equal(new[] { b.ID, foreign.ID }, WebInfoLinkManager.GetAllList(0, m => m.LinkChannelId == channel.ID, m => m.ID).Select(m => m.ID));
                Assert.Equal(2, Count(channel.ID));
            });
        }

        [Fact]
        public void CopyListCopiesOnlyThisSitesLinks()
        {
            Sites.WithOther(otherSite =>
            {
                var channel = Channel("wl-copy");
                var a = Add(site, channel.ID, "a", T);
                var foreign = Add(otherSite, channel.ID, "o", T);
                Assert.Equal(5002, WebInfoLinkManager.CopyList(site, new List<long> { foreign.ID }).code);
                // Only a is copied, with 5003.
                Assert.Equal(5003, WebInfoLinkManager.CopyList(site, new List<long> { a.ID, foreign.ID }).code);
                var rows = WebInfoLinkManager.GetAllList(0, m => m.LinkChannelId == channel.ID, m => m.ID);
                // Ordered by ID the copy follows the original and keeps this site's id, while the
                // foreign link is not duplicated.
                Assert.Equal(new[] { "a", "o", "a" }, rows.Select(m => m.Title));
                Assert.Equal(new[] { site, otherSite, site }, rows.Select(m => m.WebInfoId));
            });
        }

        [Fact]
        public void MoveOrderByNudgesOnATieAndSwapsOtherwise()
        {
            var channel = Channel("wl-move");
            var a = Add(site, channel.ID, "a", T);
            var b = Add(site, channel.ID, "b", T);
            // a and b tie at T, and c and d tie ten seconds later; the filter keeps neighbours
            // within this channel.
            var c = Add(site, channel.ID, "c", T.AddSeconds(10));
            var d = Add(site, channel.ID, "d", T.AddSeconds(10));
            Expression<Func<WebInfoLink, bool>> inChannel = li => li.LinkChannelId == channel.ID;

            // A wrong site id returns 6000.
            Assert.Equal(6000, WebInfoLinkManager.MoveOrderBy(a.ID, site + 1000, true, inChannel).code);
            // Moving a up while it ties with b nudges a one second later, to T+1, instead of
            // swapping, and returns 6001.
            Assert.Equal(6001, WebInfoLinkManager.MoveOrderBy(a.ID, site, true, inChannel).code);
            // Moving d down while it ties with c nudges d one second earlier, to T+9.
            WebInfoLinkManager.MoveOrderBy(d.ID, site, false, inChannel);
            Assert.Equal(new[] { T.AddSeconds(1), T, T.AddSeconds(10), T.AddSeconds(9) }, new[] { Sort(a), Sort(b), Sort(c), Sort(d) });
            // a at T+1 and the link above it, d at T+9, no longer tie, so moving a up swaps their
            // times.
            WebInfoLinkManager.MoveOrderBy(a.ID, site, true, inChannel);
            Assert.Equal(new[] { T.AddSeconds(9), T.AddSeconds(1) }, new[] { Sort(a), Sort(d) });
            // already on top: nothing changes
            Assert.True(WebInfoLinkManager.MoveOrderBy(c.ID, site, true, inChannel).success);
            // c at T+10 is already newest, so the list reads c (T+10), a (T+9), d (T+1), b (T).
            Assert.Equal(new[] { "c", "a", "d", "b" }, WebInfoLinkManager.GetListbyChannelId(site, channel.ID).Select(m => m.Title));
        }

        [Fact]
        public void ResetOrderSpacesTheSelectionASecondApartKeepingItsOrder()
        {
            var channel = Channel("wl-reset");
            var a = Add(site, channel.ID, "a", T.AddSeconds(5));
            var b = Add(site, channel.ID, "b", T);
            // a starts newest at T+5, with b and c tied at T.
            var c = Add(site, channel.ID, "c", T);
            Sites.WithOther(otherSite =>
            {
                var foreign = Add(otherSite, channel.ID, "o", T);
                // A selection holding another site's link is refused as a whole with 7001 and a
                // keeps T+5, unlike DeleteList, which drops the foreign id and goes on.
                Assert.Equal(7001, WebInfoLinkManager.ResetOrder(site, new List<long> { a.ID, foreign.ID }).code);
                Assert.Equal(T.AddSeconds(5), Sort(a));
            });

            var before = DateTime.Now;
            // With only this site's links the call returns 7002, and a gets about the current
            // time, allowing a second of slack below the start.
            Assert.Equal(7002, WebInfoLinkManager.ResetOrder(site, new List<long> { a.ID, b.ID, c.ID }).code);
            Assert.InRange(Sort(a), before.AddSeconds(-1), DateTime.Now);
            // The others follow a second apart, c at a minus 1 second and b at a minus 2, so a
            // stays first.
            Assert.Equal(new[] { Sort(a).AddSeconds(-2), Sort(a).AddSeconds(-1) }, new[] { Sort(b), Sort(c) });
        }

        [Fact]
        public void StatusHidesTheLinkFromTheFrontEnd()
        {
            var channel = Channel("wl-status");
            var link = Add(site, channel.ID, "a", T);
            Assert.Single(WebInfoLinkManager.GetListbyChannelId(site, channel.ID));
            // Another site's id gets 6000.
            Assert.Equal(6000, WebInfoLinkManager.Status(link.ID, site + 1000, false).code);
            // The owner hides the link with 6001; the stored Status turns false and the front-end
            // list is empty at once.
            Assert.Equal(6001, WebInfoLinkManager.Status(link.ID, site, false).code);
            Assert.False(WebInfoLinkManager.GetModelbyId(link.ID).Status);
            Assert.Empty(WebInfoLinkManager.GetListbyChannelId(site, channel.ID));
        }

        [Fact]
        public void FrontEndListShowsVisibleLinksInOrderAndFollowsWrites()
        {
            Sites.WithOther(otherSite =>
            {
                var channel = Channel("wl-front");
                Add(site, channel.ID, "old", T);
                Add(site, channel.ID, "new", T.AddSeconds(1));
                Add(site, channel.ID, "hidden", T.AddSeconds(2), status: false);
                Add(otherSite, channel.ID, "elsewhere", T.AddSeconds(3));
                // Only this site's visible links appear, newest SortTime first; the hidden link
                // and the other site's link at T+3 are left out although they are newer.
                Assert.Equal(new[] { "new", "old" }, WebInfoLinkManager.GetListbyChannelId(site, channel.ID).Select(m => m.Title));

                Add(site, channel.ID, "newest", T.AddSeconds(5));
                // A newer link becomes the first entry at once, and a channel without links gives
                // null.
                Assert.Equal("newest", WebInfoLinkManager.GetModelbyChannelId(site, channel.ID).Title);
                Assert.Null(WebInfoLinkManager.GetModelbyChannelId(site, Channel("wl-front-empty").ID));
            });
        }

        [Fact]
        public void ChannelInsertRefusesADuplicateTitle()
        {
            var channel = Channel("wc-same");
            // The shared dictionary, keyed by the id as a string, takes no site id and lists the
            // new channel at once.
            Assert.Equal("wc-same", WebInfoLinkChannelManager.GetDictionaryList()[channel.ID.ToString()]);
            var r = WebInfoLinkChannelManager.Insert(new WebInfoLinkChannel { Title = "wc-same" });
            Assert.Equal(1001, r.code);
            Assert.Equal("该分类名称已存在！", r.showMessage);
            // A second channel with the same title gets 1001 and this message, and a title of a
            // single space is refused as missing.
            Assert.Equal("请输入标题", WebInfoLinkChannelManager.Insert(new WebInfoLinkChannel { Title = " " }).showMessage);
        }

        [Fact]
        public void ChannelUpdateKeepsTheCountAndRefreshesTheList()
        {
            var channel = Channel("wc-upd");
            Channel("wc-taken");
            Add(site, channel.ID, "a", T);
            // Renaming to another channel's title returns 2001.
            Assert.Equal(2001, WebInfoLinkChannelManager.Update(new WebInfoLinkChannel { ID = channel.ID, Title = "wc-taken" }).code);
            // A real rename with a comment returns 2003, and the stored Count of 1 survives the
            // update.
            Assert.Equal(2003, WebInfoLinkChannelManager.Update(new WebInfoLinkChannel { ID = channel.ID, Title = "wc-renamed", Comment = "c" }).code);
            var stored = WebInfoLinkChannelManager.GetModelbyId(channel.ID);
            Assert.Equal(new object[] { "wc-renamed", "c", 1L }, new object[] { stored.Title, stored.Comment, stored.Count });
            // The dictionary shows the new title.
            Assert.Equal("wc-renamed", WebInfoLinkChannelManager.GetDictionaryList()[channel.ID.ToString()]);
        }

        [Fact]
        public void ChannelDeleteRemovesItsFieldSettingsAndLinks()
        {
            var channel = Channel("wc-del");
            Field(channel.ID, "Title", "标题");
            var link = Add(site, channel.ID, "a", T);
            // Deleting the channel also removes its field settings and its link, and drops it from
            // the dictionary.
            Assert.Equal(3002, WebInfoLinkChannelManager.DeletebyId(channel.ID).code);
            Assert.Equal(0, WebInfoLinkConfigManager.GetCount(m => m.LinkChannelId == channel.ID));
            Assert.Null(WebInfoLinkManager.GetModelbyId(link.ID));
            Assert.False(WebInfoLinkChannelManager.GetDictionaryList().ContainsKey(channel.ID.ToString()));
            // Deleting it again returns 3000.
            Assert.Equal(3000, WebInfoLinkChannelManager.DeletebyId(channel.ID).code);
        }

        [Fact]
        public void ChannelDeleteList()
        {
            var a = Channel("wc-dl-a");
            var b = Channel("wc-dl-b");
            var kept = Channel("wc-dl-kept");
            Field(a.ID, "Title", "标题");
            // 987654 stands for an id with no channel; a list of only that id returns 4001.
            Assert.Equal(4001, WebInfoLinkChannelManager.DeleteList(new List<long> { 987654 }).code);
            // Both listed channels go with 4004, the third stays, and a's field setting is removed
            // with it.
            Assert.Equal(4004, WebInfoLinkChannelManager.DeleteList(new List<long> { a.ID, b.ID }).code);
            Assert.Null(WebInfoLinkChannelManager.GetModelbyId(a.ID));
            Assert.Null(WebInfoLinkChannelManager.GetModelbyId(b.ID));
            Assert.NotNull(WebInfoLinkChannelManager.GetModelbyId(kept.ID));
            Assert.Equal(0, WebInfoLinkConfigManager.GetCount(m => m.LinkChannelId == a.ID));
        }

        [Fact]
        public void FieldInsertTakesANameUsedInAnotherChannelAndRegexNeedsAMessage()
        {
            var channel = Channel("wf-ins");
            var r = Field(channel.ID, "Title", "标题");
            // A field setting insert returns 10004 and is stored on the channel it names.
            Assert.Equal(10004, r.code);
            Assert.Equal(channel.ID, WebInfoLinkConfigManager.GetModelbyId(((WebInfoLinkConfig)r.content).ID).LinkChannelId);
            // The same Name is accepted in another channel, so names need be unique only within a
            // channel.
            Assert.True(Field(Channel("wf-ins-2").ID, "Title", "标题").success);
            // A regex rule without error text is refused with 10002.
            Assert.Equal(10002, Field(channel.ID, "Text1", "邮箱", regex: RegexEnum.邮箱).code);
            // A blank Title is refused with this message.
            Assert.Equal("标题不能留空", Field(channel.ID, "Text1", "").showMessage);
        }

        [Fact]
        public void FieldUpdateRefusesANameTakenInTheChannel()
        {
            var channel = Channel("wf-upd");
            var title = (WebInfoLinkConfig)Field(channel.ID, "Title", "标题").content;
            var url = (WebInfoLinkConfig)Field(channel.ID, "Url", "链接").content;
            var edit = WebInfoLinkConfigManager.GetModelbyId(url.ID);
            edit.Name = "Title";
            // Renaming the Url setting to Title, which the channel already has, returns 20003.
            Assert.Equal(20003, WebInfoLinkConfigManager.Update(edit).code);
            edit.Name = "Url";
            edit.Title = "网址";
            edit.IsRequired = true;
            // Back to Url with a new title and IsRequired true, the update returns 20005 and
            // stores all three.
            Assert.Equal(20005, WebInfoLinkConfigManager.Update(edit).code);
            var stored = WebInfoLinkConfigManager.GetModelbyId(url.ID);
            Assert.Equal(new object[] { "Url", "网址", true }, new object[] { stored.Name, stored.Title, stored.IsRequired });
            // The generated form picks the change up: its Url entry's empty-value message is built
            // from the new title.
            Assert.Equal("网址是必填项", WebInfoLinkConfigManager.GetCreatFormValidator(channel.ID, "1").formValidatorArray.Single(m => m.name == "Url").onEmpty);
            // The other setting of the channel is left untouched.
            Assert.Equal("标题", WebInfoLinkConfigManager.GetModelbyId(title.ID).Title);
        }

        [Fact]
        public void FieldDeleteAndDeleteList()
        {
            var channel = Channel("wf-del");
            var a = (WebInfoLinkConfig)Field(channel.ID, "Title", "标题").content;
            var b = (WebInfoLinkConfig)Field(channel.ID, "Url", "链接").content;
            var c = (WebInfoLinkConfig)Field(channel.ID, "Img", "图片").content;
            // Deleting a returns 3002; deleting it again fails with success false and 3000.
            Assert.Equal(3002, WebInfoLinkConfigManager.DeletebyId(a.ID, site).code);
            var r = WebInfoLinkConfigManager.DeletebyId(a.ID, site);
            Assert.Equal(new object[] { false, 3000 }, new object[] { r.success, r.code });
            // A list holding only the already deleted id returns 4000.
            Assert.Equal(4000, WebInfoLinkConfigManager.DeleteList(new List<long> { a.ID }, site).code);
            // With b added, b is deleted and the call returns 3004.
            Assert.Equal(3004, WebInfoLinkConfigManager.DeleteList(new List<long> { a.ID, b.ID }, site).code);
            Assert.Equal(new[] { c.ID }, WebInfoLinkConfigManager.GetAllList(0, m => m.LinkChannelId == channel.ID).Select(m => m.ID));
            // Only c remains, and the form lists LinkChannelId first, then Img, the one field
            // still set up.
            Assert.Equal(new[] { "LinkChannelId", "Img" }, WebInfoLinkConfigManager.GetCreatFormValidator(channel.ID, "1").formValidatorArray.Select(m => m.name));
        }

        [Fact]
        public void FieldCopyList()
        {
            var channel = Channel("wf-copy");
            var a = (WebInfoLinkConfig)Field(channel.ID, "Title", "标题").content;
            Assert.Equal(5002, WebInfoLinkConfigManager.CopyList(new List<long> { 987654 }).code);
            // An unknown id copies nothing with 5002; copying a returns 5003 and adds a second
            // setting in the same channel with a new ID but the same Name and Title.
            Assert.Equal(5003, WebInfoLinkConfigManager.CopyList(new List<long> { a.ID }).code);
            var rows = WebInfoLinkConfigManager.GetAllList(0, m => m.LinkChannelId == channel.ID, m => m.ID);
            Assert.Equal(2, rows.Count);
            Assert.NotEqual(a.ID, rows[1].ID);
            Assert.Equal(new[] { "Title", "标题" }, new[] { rows[1].Name, rows[1].Title });
        }

        [Fact]
        public void FieldChangeChannelRefusesAMissingChannel()
        {
            var from = Channel("wf-move-from");
            var to = Channel("wf-move-to");
            var a = (WebInfoLinkConfig)Field(from.ID, "Title", "标题").content;
            // Moving to a channel that does not exist returns 8003 and leaves the setting where it
            // was.
            Assert.Equal(8003, WebInfoLinkConfigManager.ChangeChannel(987654, new List<long> { a.ID }).code);
            Assert.Equal(from.ID, WebInfoLinkConfigManager.GetModelbyId(a.ID).LinkChannelId);
            // A real move returns 8005, changes LinkChannelId and puts Title into the target
            // channel's form.
            Assert.Equal(8005, WebInfoLinkConfigManager.ChangeChannel(to.ID, new List<long> { a.ID }).code);
            Assert.Equal(to.ID, WebInfoLinkConfigManager.GetModelbyId(a.ID).LinkChannelId);
            Assert.Contains(WebInfoLinkConfigManager.GetCreatFormValidator(to.ID, "1").formValidatorArray, m => m.name == "Title");
        }
    }
}
