/*
 * Returns a new one-entry dictionary mapping the name of
 * WebInfoLinkConfigLogType.WebInfoLinkConfig to its display label.
 */
using System.Dynamic;

namespace Lanravia.PermissionsLogType
{
    public class WebInfoLinkConfigLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            var dic = new MyDictionary<string, string>();
            dic.Add(WebInfoLinkConfigLogType.WebInfoLinkConfig.ToString(), "通用链接栏目设置信息");
            return dic;
        }
    }
}
