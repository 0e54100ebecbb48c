/*
 * Base for copy steps that receive the new site first and the old site second.
 */
using Lanravia.Models;

namespace Lanravia
{
    /// <summary>
    /// 复制站点时由系统调用：把旧站点的数据复制到新站点
    /// </summary>
    public abstract class ICopyWebInfo
    {
        public abstract void Copy(WebInfo newWebInfo, WebInfo oldWebInfo);
    }
}
