/*
 * Names of common validation patterns, with 0 meaning no pattern.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 常用正则验证
    /// </summary>
    public enum RegexEnum
    {
        无 = 0,
        邮箱 = 1,
        网址 = 2,
        手机号码 = 3,
        数字 = 4,
        字母 = 5,
    }
}
