/*
 * Resolves upload locations from app settings: the root URL for uploads and the disk path of a
 * site-relative URL.
 */
using System;
using System.Configuration;
using System.IO;

namespace Lanravia.UploadHelper
{
    /// <summary>
    /// 上传目录
    /// </summary>
    public class FileUpload
    {
        /// <summary>
        /// 当前上传根目录（设置 UploadRootUrl），如 /upload/
        /// </summary>
        public static string GetRootUrl()
        {
            var root = ConfigurationManager.AppSettings["UploadRootUrl"] ?? "/upload/";
            // Normalises slashes: "upload" and "/upload//" both become "/upload/".
            return "/" + root.Trim('/') + "/";
        }

        /// <summary>
        /// 站点内路径对应的文件（站点目录：设置 SitePath，默认程序目录）
        /// </summary>
        public static string MapPath(string url)
        {
            var site = ConfigurationManager.AppSettings["SitePath"];
            site = string.IsNullOrEmpty(site) ? AppDomain.CurrentDomain.BaseDirectory : Path.GetFullPath(site);
            // Drops any query or fragment and leading ~ and / characters, so "~/upload/a.png?v=1"
            // maps to upload/a.png under the site folder instead of being treated as a rooted path
            // by Path.Combine.
            var path = url.Split('?', '#')[0].TrimStart('~').TrimStart('/');
            return Path.Combine(site, path.Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
