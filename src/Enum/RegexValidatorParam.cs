namespace Lanravia.Enum
{
    /// <summary>
    /// 正则的给出方式
    /// </summary>
    public enum RegexValidatorParam
    {
        /// <summary>
        /// 按 RegexEnum 的名称取常用正则
        /// </summary>
        Name = 0,
    }
}
