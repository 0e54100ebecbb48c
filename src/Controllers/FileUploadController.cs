/*
 * Saves an uploaded image for the form's image control and returns its address. The first file of
 * the multipart request is written under the upload root's category folder with a fresh random
 * name, and the address goes back as the ResultModel content.
 */
using Lanravia.Enum;
using Lanravia.Models;
using Lanravia.UploadHelper;
using System;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Web.Http;

namespace Lanravia.Controllers
{
    /// <summary>
    /// 上传API：表单的图片控件（DoNetControl.image）选择文件后提交到这里
    /// </summary>
    public class FileUploadController : MyApiController
    {
        /// <summary>
        /// 上传图片（multipart 表单的第一个文件）：保存到 上传根目录/网站链接图标/ 下，文件名不与已有文件重复；content 为文件地址
        /// </summary>
        [HttpPost]
        [ApiAdminValidate]
        [Description("上传图片")]
        public ResultModel UploadImage(long webId)
        {
            var result = new ResultModel("UploadImage");
            var files = HttpContext.Current.Request.Files;
            if (files.Count == 0 || files[0].ContentLength == 0)
                return result.Set(false, 1, "请选择要上传的文件！").SetCurrentPostLang();
            // The name is a GUID in N format, 32 hex digits without hyphens, plus the original
            // extension, so a file called logo.png gets a new unique name ending in .png.
            var url = FileUpload.GetRootUrl() + UploadType.网站链接图标 + "/" + Guid.NewGuid().ToString("N") + Path.GetExtension(files[0].FileName);
            var path = FileUpload.MapPath(url);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            files[0].SaveAs(path);
            return result.Set(true, 0, "上传成功！", url).SetCurrentPostLang();
        }
    }
}
