/*
 * Returns a new one-entry dictionary mapping the name of LinkLogType.LinkList to its display
 * label.
 */
using System;
using System.Dynamic;

namespace Lanravia.PermissionsLogType
{
    [Serializable]
    public class LinkLog : IPermissionsLogType
    {
        public MyDictionary<string, string> RegistTo()
        {
            var dic = new MyDictionary<string, string>();
            dic.Add(LinkLogType.LinkList.ToString(), "链接管理");
            return dic;
        }
    }
}
