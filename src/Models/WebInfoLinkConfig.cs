using Lanravia.Enum;
using System;

namespace Lanravia.Models
{
    /// <summary>
    /// Form field settings for one link channel, mapped in WebInfoLinkConfigServices.
    /// </summary>
    [Serializable]
    public class WebInfoLinkConfig : IModels
    {
        public long ID
        {
            get; set;
        }

        /// <summary>
        /// Deleting a channel through WebInfoLinkChannelServices.DeletebyId first deletes the
        /// configs with this id.
        /// </summary>
        public long LinkChannelId { get; set; }
        public virtual WebInfoLinkChannel LinkChannel { get; set; }
        /// <summary>
        /// 字段名称，如滑动图标LinkWebInfoImage，对应生成模型的字段
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 显示的名称
        /// </summary>
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// DotNet的控件，如Text或者TextArea等等
        /// </summary>
        public DoNetControl DoNetControl { get; set; } = DoNetControl.文本框;
        /// <summary>
        /// 倘若DotNet的控件为上传图片的选择框，则加入默认图片，里面的参数参考上面的值传递配置
        /// </summary>
        public string Param { get; set; } = string.Empty;

        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; } = string.Empty;

        /// <summary>
        /// 是否禁用此表单
        /// </summary>
        public bool IsDisabled { get; set; } = false;

        /// <summary>
        /// 是否必填
        /// </summary>
        public bool IsRequired { get; set; } = false;

        /// <summary>
        /// 是否显示查询条件
        /// </summary>
        public string OnShow { get; set; } = string.Empty;

        /// <summary>
        /// 前台是否显示
        /// </summary>
        public bool IsDisplay { get; set; } = true;

        /// <summary>
        /// 规定的最小数(和资料表对应)
        /// </summary>
        public string MinLength { get; set; } = Int64.MinValue.ToString();

        /// <summary>
        /// 规定的最大数(和资料表对应)
        /// </summary>
        public string MaxLength { get; set; } = Int64.MaxValue.ToString();

        /// <summary>
        /// 若控件为必填项时弹出的对话框提示，如果留空时，则提示{page.label}的值不能为空
        /// </summary>
        public string LengthError { get; set; } = string.Empty;
        /// <summary>
        /// 表单验证类型
        /// </summary>
        public FormValidType FormValidType { get; set; }
        /// <summary>
        /// 前台常用表单验证正则表达式，在Virtual页面开发模块表单管理以及站点内容管理页面提交时进行验证提示
        /// </summary>
        public RegexEnum ValidList { get; set; }
        /// <summary>
        /// 倘若表单验证类型为多一项正则表达式，则在表单前台验证表达式上验证提示
        /// </summary>
        public string ValidError { get; set; } = string.Empty;

        public DateTime AddTime { get; set; } = TimeHelper.Now;

        public string AddIp { get; set; } = string.Empty;

        /// <summary>
        /// 排序
        /// </summary>
        public long Pid { get; set; }
    }
}
