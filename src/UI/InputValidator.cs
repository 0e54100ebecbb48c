/*
 * Checks a value against a lower and an upper bound. What is measured depends on type: the parsed
 * integer for the two number types, otherwise the character count. The bounds stay strings and are
 * parsed on each Check, so a blank or non-numeric min or max removes that side of the check.
 * FormValidatorItem.Check calls Check, and for blank input only with text types.
 */
using Lanravia.Enum;
using System.Globalization;

namespace Lanravia
{
    /// <summary>
    /// 输入验证：字符类（字符、Length、length、clength）限制文本长度，数字类（数字、NumberInt）限制整数大小，
    /// min、max 为界限（空或无法解析时不限）
    /// </summary>
    public class InputValidator
    {
        public InputValidator(FormValidType type, string min, string max, string error, bool required = false, bool isCreate = true, string focusTip = "", string correctTip = "", string param = "")
        {
            this.type = type;
            this.min = min;
            this.max = max;
            this.error = error;
            this.required = required;
            this.isCreate = isCreate;
            this.focusTip = focusTip;
            this.correctTip = correctTip;
            this.param = param;
        }

        public FormValidType type { get; set; }
        public string min { get; set; }
        public string max { get; set; }
        /// <summary>
        /// 验证失败的提示
        /// </summary>
        public string error { get; set; }
        /// <summary>
        /// 是否必须（页面标记用；留空是否允许由 min 和表单项的留空提示决定）
        /// </summary>
        public bool required { get; set; }
        /// <summary>
        /// 匹配失败后是否生成表单项
        /// </summary>
        public bool isCreate { get; set; }
        /// <summary>
        /// 获得焦点时的提示信息
        /// </summary>
        public string focusTip { get; set; }
        /// <summary>
        /// 失去焦点后验证通过的提示信息
        /// </summary>
        public string correctTip { get; set; }
        public string param { get; set; }

        /// <summary>
        /// 是否为数字类
        /// </summary>
        public bool IsNumber
        {
            // Only these two members switch Check to integer parsing; every other type, including
            // the text ones, measures length.
            get { return type == FormValidType.数字 || type == FormValidType.NumberInt; }
        }

        /// <summary>
        /// 验证值，通过返回 true
        /// </summary>
        public bool Check(string value)
        {
            // Null is treated as empty, so text types measure 0 and number types fail to parse.
            value = value ?? string.Empty;
            long number;
            if (IsNumber)
            {
                // After trimming, only an optional leading sign and digits are accepted in
                // invariant culture; decimals, thousand separators or values beyond the long range
                // fail. Example: " -12 " parses to -12.
                if (!long.TryParse(value.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number)) return false;
            }
            else
            {
                // Length counts UTF-16 code units of the untrimmed value, so "ab " measures 3.
                number = value.Length;
            }
            if (TryParse(min, out var minValue) && number < minValue) return false;
            if (TryParse(max, out var maxValue) && number > maxValue) return false;
            return true;
        }

        private static bool TryParse(string s, out long value)
        {
            return long.TryParse((s ?? string.Empty).Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
        }
    }
}
