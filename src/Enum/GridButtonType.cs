namespace Lanravia.Enum
{
    /// <summary>
    /// 表格顶部按钮类型：打开页面（值 0），或把选中行的 id 提交到接口（值 1）；同义的名称共用一个值
    /// </summary>
    public enum GridButtonType
    {
        顶部弹出窗口 = 0,
        Open = 0,
        modal = 0,
        JsDialogModOpt_input = 0,
        Add = 0,
        批量提交 = 1,
        Ajax = 1,
        modal_post_select = 1,
        ajaxDialog = 1,
        B = 1,
    }
}
