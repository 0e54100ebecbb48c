/*
 * Represents the signed-in user as the request identity and reads it back for the current request.
 */
using System.Security.Principal;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// 登录身份：IPrincipal.Identity 为此类型时表示已登录，UserModel 为登录的用户
    /// </summary>
    public class AuthorizeIdentity<T> : IIdentity where T : class
    {
        public AuthorizeIdentity(T userModel, string name)
        {
            UserModel = userModel;
            Name = name ?? string.Empty;
        }

        public T UserModel { get; }

        public string Name { get; }

        public string AuthenticationType { get { return "Lanravia"; } }

        /// <summary>
        /// An identity built with a null user counts as not signed in.
        /// </summary>
        public bool IsAuthenticated { get { return UserModel != null; } }
    }

    public static class AuthorizeIHelper
    {
        /// <summary>
        /// 当前请求的登录身份（HttpContext.Current.User.Identity）；没有请求或未登录时为 null
        /// </summary>
        public static AuthorizeIdentity<T> GetPrincipal<T>() where T : class
        {
            // The as-cast only succeeds for the same type argument, so asking for a different T,
            // or finding any other identity type, gives null.
            return HttpContext.Current?.User?.Identity as AuthorizeIdentity<T>;
        }
    }
}
