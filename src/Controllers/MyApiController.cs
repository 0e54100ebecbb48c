using System.Web.Http;

namespace Lanravia
{
    /// <summary>
    /// 后台接口控制器的基类：动作返回 ResultModel（JSON）
    /// </summary>
    public abstract class MyApiController : ApiController
    {
    }
}
