/*
 * Checks data-layer answers straight on the services. A failed insert returns -1, and each
 * entity's GetDataColumn lists every value-type or string property as a column, with ID as the
 * only key.
 */
using System.Collections.Generic;
using System.Linq;
using Lanravia.DAL;
using Lanravia.Models;
using Xunit;

namespace Lanravia.Tests
{
    /// <summary>The services' own answers that no manager job reaches.</summary>
    public class DataLayerTests
    {
        public DataLayerTests() { TestDatabase.Use(); }

        [Fact]
        public void InsertAnswersMinusOneOnFailure()
        {
            // a link pointing at no channel breaks the foreign key
            Assert.Equal(-1, LinkServices.Insert(new Link { title = "orphan", LinkChannelId = 987654 }));
        }

        /// <summary>
        /// The expected columns are the type's value-type and string properties. A true value in
        /// the dictionary marks a key column, and only ID may have one.
        /// </summary>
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
