/*
 * Returns a new one-entry dictionary mapping the name of WebInfoLinkLogType.WebInfoLinkList to its
 * display label.
 */
using System;
using System.Dynamic;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class WebInfoLinkLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            var dic = new MyDictionary<string, string>();
            dic.Add(WebInfoLinkLogType.WebInfoLinkList.ToString(), "通用链接管理");
            return dic;
        }
    }
}
