/*
 * Lets each module register its log categories through RegistTo as a string dictionary keyed by
 * category name, in a serializable dictionary type.
 */
using System;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// 操作日志类别注册：日志查看时由系统列出
    /// </summary>
    public interface IPermissionsLogType
    {
        MyDictionary<string, string> RegistTo();
    }

    [Serializable]
    public class MyDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public MyDictionary() { }

        /// <summary>
        /// Serialization constructor, so the dictionary's entries are restored through the base
        /// class when the object is deserialized.
        /// </summary>
        protected MyDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
