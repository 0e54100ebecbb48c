/*
 * Builds a table name from the type name plus Prefix(), which is an empty string, then lowercases
 * the result.
 */
using System.Web;

namespace Lanravia
{
    public class LinkChannelTypeManager
    {
        public static string Prefix()
        {
            return "";
        }

      
        //获取表名
        public static string GetTable(string table)
        {
            return (table + Prefix()).ToLower();
        }
    }
}
