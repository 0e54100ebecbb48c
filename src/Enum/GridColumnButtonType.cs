/*
 * Row button kinds; the five names worth 0 all equal Open, so each renders as a page link, while
 * Ajax posts to an API.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 表格行按钮类型：打开页面（值 0），或把该行提交到接口（值 1）；同义的名称共用一个值
    /// </summary>
    public enum GridColumnButtonType
    {
        顶部弹出窗口 = 0,
        Open = 0,
        modal = 0,
        showModalDialog = 0,
        Edit = 0,
        Ajax = 1,
    }
}
