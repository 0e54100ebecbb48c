namespace Lanravia.Enum
{
    /// <summary>
    /// 正则验证方式
    /// </summary>
    public enum RegexValidatorCompareType
    {
        /// <summary>
        /// 值必须匹配正则
        /// </summary>
        ThroughRegex = 0,
    }
}
