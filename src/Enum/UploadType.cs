namespace Lanravia.Enum
{
    /// <summary>
    /// 上传文件的类别
    /// </summary>
    public enum UploadType
    {
        网站链接图标 = 0,
    }
}
