/*
 * Returns a new one-entry dictionary mapping the name of LinkChannelLogType.LinkChannelList to its
 * display label.
 */
using System;
using System.Dynamic;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class LinkChannelLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            var dic = new MyDictionary<string, string>();
            dic.Add(LinkChannelLogType.LinkChannelList.ToString(), "链接栏目管理");
            return dic;
        }
    }
}
