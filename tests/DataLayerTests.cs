using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lanravia.DAL;
using Lanravia.Models;
using Lanravia.MySystemData;
using Xunit;

namespace Lanravia.Tests
{
    public class DataLayerTests
    {
        public DataLayerTests() { TestDatabase.Use(); }

        private static long Site()
        {
            return long.Parse(WebInfoManager.GetWebInfoList().Keys.First());
        }

        private static LinkChannel Channel(string title)
        {
            var channel = new LinkChannel { Title = title, WebInfoId = Site() };
            Assert.True(LinkChannelServices.Insert(channel) > 0);
            return channel;
        }

        [Fact]
        public void InsertReturnsNewIdOrMinusOneOnFailure()
        {
            var channel = Channel("insert");
            Assert.Equal(channel.ID, LinkChannelServices.GetModelbyId(channel.ID).ID);
            // a link pointing at no channel breaks the foreign key
            Assert.Equal(-1, LinkServices.Insert(new Link { title = "orphan", LinkChannelId = 987654 }));
            Assert.Null(LinkServices.GetModelbyId(987654));
        }

        [Fact]
        public void UpdateAndListUpdate()
        {
            var channel = Channel("update");
            var a = new Link { title = "a", LinkChannelId = channel.ID };
            var b = new Link { title = "b", LinkChannelId = channel.ID };
            Assert.True(LinkServices.InsertList(new List<Link> { a, b }));
            var loaded = LinkServices.GetModelbyId(a.ID);
            loaded.title = "a2";
            Assert.True(LinkServices.Update(loaded));
            // two rows loaded with separate copies of the same channel
            var both = LinkServices.GetAllList(0, m => m.LinkChannelId == channel.ID);
            foreach (var m in both) m.url = "http://x/" + m.title;
            Assert.True(LinkServices.Update(both));
            Assert.Equal(new[] { "http://x/a2", "http://x/b" }, LinkServices.GetAllList(0, m => m.LinkChannelId == channel.ID, m => m.ID).Select(m => m.url));
        }

        [Fact]
        public void DeleteByIdAndByIdList()
        {
            var channel = Channel("delete");
            var links = Enumerable.Range(0, 3).Select(i => new Link { title = "d" + i, LinkChannelId = channel.ID }).ToList();
            LinkServices.InsertList(links);
            Assert.True(LinkServices.DeleteList(new List<long>()));
            Assert.Equal(3, LinkServices.GetCount(m => m.LinkChannelId == channel.ID));
            LinkServices.DeletebyId(links[0].ID);
            LinkServices.DeleteList(new List<long> { links[1].ID });
            Assert.Equal(new[] { links[2].ID }, LinkServices.GetAllList(0, m => m.LinkChannelId == channel.ID).Select(m => m.ID));
        }

        [Fact]
        public void GetAllListFiltersOrdersAndPages()
        {
            var channel = Channel("paging");
            var other = Channel("paging-other");
            var titles = new[] { "b", "a", "b", "c", "a" };
            LinkServices.InsertList(titles.Select((t, i) => new Link { title = t, pid = i, LinkChannelId = channel.ID }).ToList());
            LinkServices.Insert(new Link { title = "z", LinkChannelId = other.ID });

            var ids = new List<long> { channel.ID };
            var order = new Dictionary<Expression<Func<Link, object>>, bool> { { m => m.title, false }, { m => m.pid, true } };
            var page = LinkServices.GetAllList(2, 2, out long total, order,
                MyExtensions.True<Link>().And(m => ids.Contains(m.LinkChannelId)).And(m => m.LinkChannel.WebInfoId == channel.WebInfoId));
            Assert.Equal(5, total);
            Assert.Equal(new[] { "b", "b" }, page.Select(m => m.title));
            Assert.Equal(new long[] { 2, 0 }, page.Select(m => m.pid));
            Assert.Equal(channel.ID, page[0].LinkChannel.ID);
            Assert.Equal(1, LinkServices.GetCount(m => m.LinkChannelId == other.ID && m.title.Contains("z")));
        }

        [Fact]
        public void DeletingChannelsCascades()
        {
            var channel = Channel("cascade");
            LinkServices.Insert(new Link { title = "gone", LinkChannelId = channel.ID });
            LinkChannelServices.DeletebyId(channel.ID);
            Assert.Equal(0, LinkServices.GetCount(m => m.LinkChannelId == channel.ID));

            var shared = new WebInfoLinkChannel { Title = "shared" };
            WebInfoLinkChannelServices.Insert(shared);
            WebInfoLinkConfigServices.Insert(new WebInfoLinkConfig { LinkChannelId = shared.ID, Name = "Title", Title = "标题" });
            WebInfoLinkServices.Insert(new WebInfoLink { LinkChannelId = shared.ID, WebInfoId = Site(), Title = "t" });
            Assert.True(WebInfoLinkChannelServices.DeletebyId(shared.ID));
            Assert.Equal(0, WebInfoLinkConfigServices.GetCount(m => m.LinkChannelId == shared.ID));
            Assert.Equal(0, WebInfoLinkServices.GetCount(m => m.LinkChannelId == shared.ID));
            Assert.Null(WebInfoLinkChannelServices.GetModelbyId(shared.ID));
        }

        [Fact]
        public void DefaultSiteAppearsOnce()
        {
            var count = WebInfoServices.GetCount();
            WebInfoManager.GetWebInfoList();
            Assert.Equal(count, WebInfoServices.GetCount());
            Assert.Single(WebInfoServices.GetAllList(0, m => m.Name == "默认站点"));
            Assert.Equal("默认站点", WebInfoManager.GetWebInfoList()["1"]);
        }
    }
}
