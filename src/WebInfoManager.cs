/*
 * Site lookups backed by the data services and by a cache keyed "WebInfo_" plus the site ID.
 * Listing the sites adds a default site when none exist and clears the site cache entries so later
 * lookups see it.
 */
using Lanravia.DAL;
using Lanravia.Models;
using System.Collections.Generic;
using System.Linq;

namespace Lanravia
{
    /// <summary>
    /// 站点管理
    /// </summary>
    public partial class WebInfoManager
    {
        private static string Command = "WebInfo";

        /// <summary>
        /// 站点列表（ID → 名称）；站点表为空时添加默认站点
        /// </summary>
        public static Dictionary<string, string> GetWebInfoList()
        {
            var list = WebInfoServices.GetAllList(0, null, m => m.ID);
            if (list.Count == 0)
            {
                var model = new WebInfo() { Name = "默认站点", Language = "zh-CN" };
                // Only a successful insert adds the site to the returned list and clears the
                // cached entries under the prefix.
                if (WebInfoServices.Insert(model) > 0)
                {
                    list.Add(model);
                    CacheHelper.RemoveStart(Command + "_");
                }
            }
            return list.ToDictionary(m => m.ID.ToString(), m => m.Name);
        }

        /// <summary>
        /// 从缓存获取站点
        /// </summary>
        public static WebInfo GetModelbyCacheId(long id)
        {
            // On a cache miss the service lookup runs and its result is stored under this key.
            return CacheHelper.GetOrSet(Command + "_" + id, () => WebInfoServices.GetModelbyId(id));
        }

        /// <summary>
        /// 站点不存在时返回 false（页面应返回 404）
        /// </summary>
        public static bool Check404(WebInfo webInfo, bool isManager)
        {
            return webInfo != null;
        }

        /// <summary>
        /// 共用分类配置的站点标识：站点之间共用分类类型，返回传入的标识
        /// </summary>
        public static long GetRealChannelTypeWebId(long webId)
        {
            return webId;
        }
    }
}
