/*
 * Form control kinds: 10–13 render as selects, 14 as a yes/no select, 20–22 as textareas, 30 as a
 * number input, 40 with an upload button, and the others as text inputs.
 */
namespace Lanravia.Enum
{
    /// <summary>
    /// 表单控件
    /// </summary>
    public enum DoNetControl
    {
        文本框 = 0,
        text = 1,
        Text = 2,
        textbox = 3,
        textBox = 4,
        TextBox = 5,
        inputbox = 6,
        select2 = 10,
        Select = 11,
        SelectChannel = 12,
        linkage = 13,
        Datalist = 14,
        textarea = 20,
        textareaBasic = 21,
        editor = 22,
        number = 30,
        image = 40,
    }
}
