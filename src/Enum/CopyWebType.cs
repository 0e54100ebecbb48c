/*
 * Ways a new site copies an existing one; 0 means no copy.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 复制站点方式
    /// </summary>
    public enum CopyWebType
    {
        不复制 = 0,
        Mobile = 1,
        All = 2,
    }
}
