/*
 * Validation kinds: 0–3 check character length and 10–11 an integer range.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 表单验证类型：字符长度或整数范围
    /// </summary>
    public enum FormValidType
    {
        字符 = 0,
        Length = 1,
        length = 2,
        clength = 3,
        数字 = 10,
        NumberInt = 11,
    }
}
