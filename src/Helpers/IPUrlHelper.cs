/*
 * Gives the client address of the current request, falling back to an empty string.
 */
using System.Web;

namespace Lanravia
{
    public static class IPUrlHelper
    {
        /// <summary>
        /// 当前请求的客户端 IP；没有请求时为空字符串
        /// </summary>
        public static string GetIP()
        {
            try
            {
                return HttpContext.Current?.Request?.UserHostAddress ?? string.Empty;
            }
            catch (HttpException)
            {
                // HttpContext.Request throws HttpException where no request is available, for
                // example during application start.
                return string.Empty;
            }
        }
    }
}
