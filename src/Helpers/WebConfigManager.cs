/*
 * Reads the isDeBug app setting into a settings object, which is built through
 * CacheHelper.GetOrSet under a fixed key.
 */
using System.Configuration;

namespace Lanravia
{
    /// <summary>
    /// Web.config 中 appSettings 的设置
    /// </summary>
    public class WebConfigManager
    {
        /// <summary>
        /// 调试模式（appSettings 的 isDeBug）：表格提供复制按钮
        /// </summary>
        public bool isDeBug { get; set; }

        public static WebConfigManager GetConfigByCache()
        {
            return CacheHelper.GetOrSet("WebConfigManager_Config", () =>
            {
                // TryParse sets its out value to false on failure, so a missing or unparsable
                // setting means debug is off.
                bool.TryParse(ConfigurationManager.AppSettings["isDeBug"], out var isDeBug);
                return new WebConfigManager() { isDeBug = isDeBug };
            });
        }
    }
}
