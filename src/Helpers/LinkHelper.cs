/*
 * Builds the thumbnail image tag used in grid cells.
 */
using System.Web;

namespace Lanravia
{
    public static class LinkHelper
    {
        /// <summary>
        /// 表格里的缩略图；img 为空时返回空字符串。image 为鼠标悬停时提示的大图
        /// </summary>
        public static string GetImage(string css, string img, string image, int width, int height, string title = "")
        {
            if (string.IsNullOrWhiteSpace(img)) return string.Empty;
            // All attribute values are encoded; with img a.jpg and no image, data-image repeats
            // a.jpg, so hovering shows the same file.
            return "<img class=\"" + HttpUtility.HtmlAttributeEncode(css) + "\" src=\"" + HttpUtility.HtmlAttributeEncode(img)
                + "\" data-image=\"" + HttpUtility.HtmlAttributeEncode(string.IsNullOrWhiteSpace(image) ? img : image)
                + "\" width=\"" + width + "\" height=\"" + height + "\" alt=\"" + HttpUtility.HtmlAttributeEncode(title ?? "") + "\" />";
        }
    }
}
