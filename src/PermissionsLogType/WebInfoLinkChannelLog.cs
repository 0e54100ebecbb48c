/*
 * Returns a new one-entry dictionary mapping the name of
 * WebInfoLinkChannelLogType.WebInfoLinkChannelList to its display label.
 */
using System;
using System.Dynamic;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class WebInfoLinkChannelLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            var dic = new MyDictionary<string, string>();
            dic.Add(WebInfoLinkChannelLogType.WebInfoLinkChannelList.ToString(), "通用链接栏目管理");
            return dic;
        }
    }
}
