/*
 * Validates a value against predefined patterns selected by RegexEnum, and every listed pattern
 * must match. Enum members with no entry in the table are skipped, so they never cause a failure.
 */
using Lanravia.Enum;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Lanravia
{
    /// <summary>
    /// 正则验证：值须匹配 regexList 中每一项常用正则（RegexEnum.无 不验证）
    /// </summary>
    public class RegexValidator
    {
        /// <summary>
        /// Each pattern is anchored with ^ and $, so the whole value must match, not just a part of
        /// it.
        /// </summary>
        private static readonly Dictionary<RegexEnum, string> Patterns = new Dictionary<RegexEnum, string>()
        {
            { RegexEnum.邮箱, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$" },
            { RegexEnum.网址, @"^https?://[^\s/]+\S*$" },
            { RegexEnum.手机号码, @"^1[3-9]\d{9}$" },
            { RegexEnum.数字, @"^\d+$" },
            { RegexEnum.字母, @"^[A-Za-z]+$" },
        };

        public RegexValidator(RegexEnum[] regexList, string error, RegexValidatorCompareType compareType, RegexValidatorParam param)
        {
            // A null list becomes empty, and Check then passes every value.
            this.regexList = regexList ?? new RegexEnum[0];
            this.error = error;
            this.compareType = compareType;
            this.param = param;
        }

        public RegexEnum[] regexList { get; set; }
        /// <summary>
        /// 验证失败的提示
        /// </summary>
        public string error { get; set; }
        public RegexValidatorCompareType compareType { get; set; }
        public RegexValidatorParam param { get; set; }

        /// <summary>
        /// RegexEnum 对应的正则，无则为 null
        /// </summary>
        public static string GetPattern(RegexEnum regex)
        {
            return Patterns.TryGetValue(regex, out var pattern) ? pattern : null;
        }

        /// <summary>
        /// 验证值，通过返回 true
        /// </summary>
        public bool Check(string value)
        {
            foreach (var regex in regexList)
            {
                var pattern = GetPattern(regex);
                // Null input is matched as an empty string, which none of these anchored patterns
                // accepts.
                if (pattern != null && !Regex.IsMatch(value ?? string.Empty, pattern)) return false;
            }
            return true;
        }
    }
}
