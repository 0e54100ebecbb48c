/*
 * Base for jobs that move uploaded files referenced by records into the current upload root.
 * Subclasses implement Change and can use the helpers here, each of which returns success together
 * with the new value and keeps the old value on failure.
 */
using Lanravia.Enum;
using Lanravia.UploadHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Lanravia
{
    /// <summary>
    /// 上传根目录变更时由系统调用：把记录引用的文件复制到当前上传根目录下并改写路径
    /// </summary>
    public abstract class UploadFileChange
    {
        /// <summary>
        /// Captures the text up to the opening quote, the src value and the closing quote, so the
        /// replacement rebuilds the tag with only the path swapped.
        /// </summary>
        private static readonly Regex ImageSrc = new Regex("(<img\\b[^>]*?\\bsrc\\s*=\\s*[\"'])([^\"']+)([\"'])", RegexOptions.IgnoreCase);

        /// <summary>
        /// 返回成功数、失败数
        /// </summary>
        public abstract (long countSuccess, long countFail) Change();

        /// <summary>
        /// 复制一个文件到 根目录/上传类型/记录ID/ 下（原文件保留，供其它记录引用；同名文件已存在时另取名，不覆盖）；已在根目录下的路径不变；文件不存在时失败并保留原路径
        /// </summary>
        protected (bool, string) ChangeFilePath(string path, UploadType uploadType, long id)
        {
            var root = FileUpload.GetRootUrl();
            // Blank paths and paths already under the root count as success without copying, so
            // running the job again does not copy them again.
            if (string.IsNullOrWhiteSpace(path) || path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                return (true, path);
            try
            {
                var source = FileUpload.MapPath(path);
                if (!File.Exists(source)) return (false, path);
                // Example: root "/upload/", an upload type named X and id 42 give folder
                // "/upload/X/42/"; the enum member's name is used.
                var folder = root + uploadType + "/" + id + "/";
                var url = folder + Path.GetFileName(source);
                // If "a.png" exists it tries "a_1.png", "a_2.png" and so on until a free name is
                // found, so existing files are never overwritten.
                for (var i = 1; File.Exists(FileUpload.MapPath(url)); i++)
                    url = folder + Path.GetFileNameWithoutExtension(source) + "_" + i + Path.GetExtension(source);
                var target = FileUpload.MapPath(url);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(source, target);
                return (true, url);
            }
            catch (Exception)
            {
                // Any exception while mapping or copying reports failure and keeps the original
                // path.
                return (false, path);
            }
        }

        /// <summary>
        /// 处理 HTML 中的每张图片，返回成功数、失败数和改写后的 HTML
        /// </summary>
        protected (long, long, string) ChangeHtml(string html, long id)
        {
            long success = 0, fail = 0;
            var result = ImageSrc.Replace(html ?? string.Empty, m =>
            {
                // Every image in the HTML is filed under the same upload type.
                var (ok, path) = ChangeFilePath(m.Groups[2].Value, UploadType.网站链接图标, id);
                if (ok) success++; else fail++;
                return m.Groups[1].Value + path + m.Groups[3].Value;
            });
            return (success, fail, result);
        }

        /// <summary>
        /// 保存文件的控件及其处理方法
        /// </summary>
        protected Dictionary<DoNetControl, Func<string, long, (bool, string)>> GetChangeControlFunction()
        {
            // A new dictionary is built on every call; only image controls have a handler.
            return new Dictionary<DoNetControl, Func<string, long, (bool, string)>>
            {
                { DoNetControl.image, (value, id) => ChangeFilePath(value, UploadType.网站链接图标, id) },
            };
        }

        /// <summary>
        /// 按控件类型处理字段值
        /// </summary>
        protected (bool, string) ChangeDotNetControl(DoNetControl control, string value, long id)
        {
            // Controls without a handler report failure and return the value unchanged.
            return GetChangeControlFunction().TryGetValue(control, out var fun) ? fun(value, id) : (false, value);
        }
    }
}
