using System.Collections.Generic;
using System.Linq;
using Lanravia.BLL;
using Lanravia.DAL;
using Lanravia.Enum;
using Lanravia.Models;
using Xunit;
using static Lanravia.UIContextBase;

namespace Lanravia.Tests
{
    /// <summary>The validation rules, the grids and the services' column lists.</summary>
    public class FormAndGridTests
    {
        public FormAndGridTests() { TestDatabase.Use(); }

        private static FormValidator Form(FormValidType kind, string min, string max, string empty = "", RegexEnum regex = RegexEnum.无)
        {
            return SimpleFormValidator("test", "test").AddFormValidatorItem(op =>
            {
                op.Creat("标题", "Title", DoNetControl.text).SetOnShow("", "", empty).SetInputValidator(new InputValidator(kind, min, max, "bad"));
                if (regex != RegexEnum.无) op.SetRegexValidator(new RegexValidator(new[] { regex }, "bad regex", RegexValidatorCompareType.ThroughRegex, RegexValidatorParam.Name));
            });
        }

        private static string Check(FormValidator form, string value)
        {
            // lower-case property: names meet properties case-insensitively
            var r = form.Check(new { title = value });
            return r.success ? "ok" : r.showMessage;
        }

        [Fact]
        public void LengthKindsLimitTheTextAndNumberKindsTheValue()
        {
            foreach (var kind in new[] { FormValidType.字符, FormValidType.Length, FormValidType.length, FormValidType.clength })
            {
                var form = Form(kind, "2", "4");
                Assert.Equal(new[] { "bad", "ok", "ok", "bad", "ok" }, new[] { "a", "ab", "abcd", "abcde", "99" }.Select(v => Check(form, v)));
            }
            foreach (var kind in new[] { FormValidType.数字, FormValidType.NumberInt })
            {
                var form = Form(kind, "2", "40");
                Assert.Equal(new[] { "bad", "ok", "ok", "bad", "bad", "bad" }, new[] { "1", "2", "40", "41", "-3", "x" }.Select(v => Check(form, v)));
            }
        }

        [Fact]
        public void RegexRulesAndEmptyValues()
        {
            var cases = new Dictionary<RegexEnum, string[]>
            {
                { RegexEnum.邮箱, new[] { "a.b@c.cn", "a@b" } },
                { RegexEnum.网址, new[] { "https://x.cn/p?q=1", "x.cn" } },
                { RegexEnum.手机号码, new[] { "13812345678", "12812345678" } },
                { RegexEnum.数字, new[] { "0123", "12a" } },
                { RegexEnum.字母, new[] { "abC", "ab1" } },
            };
            foreach (var c in cases)
            {
                var form = Form(FormValidType.Length, "0", "100", regex: c.Key);
                Assert.Equal(new[] { "ok", "bad regex", "ok" }, new[] { c.Value[0], c.Value[1], "" }.Select(v => Check(form, v)));
            }
            // an empty value: refused with the empty message when there is one, else only the
            // lower length bound applies; a number kind is not checked
            Assert.Equal("请输入标题", Check(Form(FormValidType.Length, "0", "4", empty: "请输入标题"), " "));
            Assert.Equal("bad", Check(Form(FormValidType.Length, "1", "4"), ""));
            Assert.Equal("ok", Check(Form(FormValidType.NumberInt, "1", "4"), ""));
        }

        private static Dictionary<string, object> Cells<T>(FlexiGrid grid, T row)
        {
            var json = grid.ToResultJson(2, 11, new List<T> { row });
            Assert.Equal(new[] { 2L, 11L }, new[] { (long)json.page, json.total });
            var r = Assert.Single(json.rows);
            Assert.Equal(row.Get("ID"), r.id);
            Assert.Equal(grid.columns.Count, r.cell.Count);
            return grid.columns.Select((c, i) => new { c.name, cell = r.cell[i] }).ToDictionary(m => m.name, m => m.cell);
        }

        [Fact]
        public void GridsTurnRowsIntoCells()
        {
            var site = long.Parse(WebInfoManager.GetWebInfoList().Keys.First());
            var channel = (LinkChannel)LinkChannelManager.Insert(new LinkChannel { WebInfoId = site, Title = "grid" }).content;
            var link = (Link)LinkManager.Insert(new Link { LinkChannelId = channel.ID, title = "gl" }, site).content;
            var shared = (WebInfoLinkChannel)WebInfoLinkChannelManager.Insert(new WebInfoLinkChannel { Title = "grid-shared" }).content;
            var field = (WebInfoLinkConfig)WebInfoLinkConfigManager.Insert(new WebInfoLinkConfig { LinkChannelId = shared.ID, Name = "Title", Title = "标题", IsRequired = true }).content;
            var wlink = (WebInfoLink)WebInfoLinkManager.Insert(new WebInfoLink { WebInfoId = site, LinkChannelId = shared.ID, Title = "gw" }).content;

            var cells = Cells(LinkManager.GetGrid(site), LinkManager.GetModelbyId(link.ID));
            Assert.Equal(new object[] { "grid", "gl", "显示" }, new[] { cells["channelId"], cells["title"], cells["Status"] });
            cells = Cells(LinkChannelManager.GetGrid(), LinkChannelManager.GetModelbyId(channel.ID));
            Assert.Equal(new object[] { "默认站点", "grid", "文字链接", 1L }, new[] { cells["WebInfoId"], cells["Title"], cells["LinkChannelDisplay"], cells["count"] });
            cells = Cells(WebInfoLinkChannelManager.GetGrid(), WebInfoLinkChannelManager.GetModelbyId(shared.ID));
            Assert.Equal(new object[] { "grid-shared", 1L }, new[] { cells["Title"], cells["count"] });
            cells = Cells(WebInfoLinkManager.GetGrid(site), WebInfoLinkManager.GetModelbyId(wlink.ID));
            Assert.Equal(new object[] { "grid-shared", "gw", true }, new[] { cells["LinkChannelId"], cells["Title"], cells["Status"] });
            cells = Cells(WebInfoLinkConfigManager.GetGrid(), WebInfoLinkConfigManager.GetModelbyId(field.ID));
            Assert.Equal(new object[] { "grid-shared", "Title", "必填", "文本框" }, new[] { cells["LinkChannelId"], cells["Name"], cells["IsRequired"], cells["DoNetControl"] });
            // with no signed-in admin a grid has no buttons
            Assert.Empty(WebInfoLinkManager.GetGrid(site).buttons);

        }

        private static void Columns<T>(Dictionary<string, bool> columns)
        {
            var expected = typeof(T).GetProperties().Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string)).Select(p => p.Name);
            Assert.Equal(expected.OrderBy(n => n), columns.Keys.OrderBy(n => n));
            Assert.Equal(new[] { "ID" }, columns.Where(m => m.Value).Select(m => m.Key));
        }

        [Fact]
        public void DataColumnsListEveryMappedColumnWithIdAsKey()
        {
            Columns<Link>(LinkServices.GetDataColumn());
            Columns<LinkChannel>(LinkChannelServices.GetDataColumn());
            Columns<WebInfoLink>(WebInfoLinkServices.GetDataColumn());
            Columns<WebInfoLinkChannel>(WebInfoLinkChannelServices.GetDataColumn());
            Columns<WebInfoLinkConfig>(WebInfoLinkConfigServices.GetDataColumn());
        }
    }
}
