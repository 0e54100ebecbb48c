/*
 * Carries the outcome of an operation: its name, a code, a success flag, a message, a payload and
 * whether the page should alert. The shorter constructors default to code 0 and failure; Set fills
 * all outcome fields in one call and returns the same instance for chaining. FormValidator.Check
 * uses code 1 with a message for a failure and code 0 with an empty message for success.
 */
namespace Lanravia
{
    /// <summary>
    /// 操作结果，接口以 JSON 返回
    /// </summary>
    public class ResultModel
    {
        public ResultModel(string command) : this(command, 0, false)
        {
        }

        public ResultModel(string command, int code) : this(command, code, false)
        {
        }

        public ResultModel(string command, int code, bool success)
        {
            this.command = command;
            this.code = code;
            this.success = success;
        }

        /// <summary>
        /// 操作名称
        /// </summary>
        public string command { get; set; }

        public int code { get; set; }

        public bool success { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string showMessage { get; set; } = string.Empty;

        /// <summary>
        /// 返回内容
        /// </summary>
        public object content { get; set; }

        /// <summary>
        /// 页面是否弹出提示信息
        /// </summary>
        public bool alert { get; set; } = true;

        public ResultModel Set(bool success, int code, string message, object content = null, bool alert = true)
        {
            this.success = success;
            this.code = code;
            // A null message is stored as empty, so showMessage is never null after Set.
            this.showMessage = message ?? string.Empty;
            this.content = content;
            this.alert = alert;
            return this;
        }

        /// <summary>
        /// 按当前请求的站点的提示翻译表（WebInfo.AlertTranslate）翻译提示信息；返回自身
        /// </summary>
        public ResultModel SetCurrentPostLang()
        {
            var webId = SystemUIHelper.CurrentWebId();
            // A site ID of 0 or less skips the cache lookup; when no site is found the message
            // stays untranslated.
            var webInfo = webId > 0 ? WebInfoManager.GetModelbyCacheId(webId) : null;
            if (webInfo != null) showMessage = TranslateHelper.GetTable(webInfo.AlertTranslate).Translate(showMessage);
            return this;
        }

        /// <summary>
        /// 改为另一操作名称
        /// </summary>
        public ResultModel Set(string command)
        {
            this.command = command;
            return this;
        }
    }
}
