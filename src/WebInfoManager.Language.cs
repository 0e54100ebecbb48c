/*
 * Converts text between simplified and traditional Chinese through the native OpenCC library, with
 * the direction chosen from the site language code. Each call opens a converter, converts, frees
 * the output and closes the converter, so no native state is kept between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Lanravia
{
    /// <summary>
    /// 简繁转换（Debian 的 libopencc1.1）
    /// </summary>
    public partial class WebInfoManager
    {
        private const string OpenCC = "libopencc.so.1.1";

        [DllImport(OpenCC)]
        private static extern IntPtr opencc_open(byte[] configFileName);

        [DllImport(OpenCC)]
        private static extern IntPtr opencc_convert_utf8(IntPtr opencc, byte[] input, UIntPtr length);

        [DllImport(OpenCC)]
        private static extern void opencc_convert_utf8_free(IntPtr str);

        [DllImport(OpenCC)]
        private static extern int opencc_close(IntPtr opencc);

        /// <summary>
        /// 把文本转换为站点语言：繁体站点（zh-TW、zh-HK、zh-Hant）转繁体，简体站点（zh-CN、zh-SG、zh-Hans）转简体，其他语言原样返回
        /// </summary>
        public static string ConvertToLanguageString(string language, string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(language)) return text;
            var lang = language.ToLowerInvariant();
            string config;
            // Lowering makes matching case-insensitive: "zh-Hant-TW" selects s2t.json and "ZH-CN"
            // selects t2s.json.
            if (lang == "zh-tw" || lang == "zh-hk" || lang == "zh-mo" || lang.StartsWith("zh-hant")) config = "s2t.json";
            else if (lang == "zh-cn" || lang == "zh-sg" || lang.StartsWith("zh-hans")) config = "t2s.json";
            else return text;

            // The config name is passed as NUL-terminated UTF-8; a handle of -1 is treated as
            // failure and the text is returned unconverted.
            var handle = opencc_open(Encoding.UTF8.GetBytes(config + "\0"));
            if (handle == new IntPtr(-1)) return text;
            try
            {
                var input = Encoding.UTF8.GetBytes(text);
                // The length passed is in bytes, not characters.
                var output = opencc_convert_utf8(handle, input, new UIntPtr((uint)input.Length));
                if (output == IntPtr.Zero) return text;
                try
                {
                    // The output is a NUL-terminated UTF-8 buffer; counting bytes up to the
                    // terminator gives its length.
                    int length = 0;
                    while (Marshal.ReadByte(output, length) != 0) length++;
                    var bytes = new byte[length];
                    Marshal.Copy(output, bytes, 0, length);
                    return Encoding.UTF8.GetString(bytes);
                }
                finally
                {
                    // The native buffer is freed even if decoding throws; the returned string is a
                    // managed copy.
                    opencc_convert_utf8_free(output);
                }
            }
            finally
            {
                opencc_close(handle);
            }
        }
    }
}
