/*
 * Seven display choices with explicit values zero to six, so stored numbers keep their meaning.
 */
namespace Lanravia.Enum
{
    public enum LinkChannelDisplay
    {
        文字链接 = 0,
        单图和标题 = 1,
        双图 = 2,
        内容 = 3,
        图片加内容 = 4,
        单图和标题描述 = 5,
        标题描述 = 6,
    }
}
