/*
 * Merges items into a list in place, replacing equal items where they stand and appending the
 * rest.
 */
using System.Collections.Generic;

namespace Lanravia
{
    public static class ListExtensions
    {
        /// <summary>
        /// 把 items 加入列表：列表中已有的相同项被覆盖（位置不变），其余加在末尾；返回列表本身
        /// </summary>
        public static List<T> Lanravia_AddRangeOrCover<T>(this List<T> list, IEnumerable<T> items)
        {
            if (list == null || items == null) return list;
            foreach (var item in items)
            {
                // IndexOf uses Equals, so only the first equal item is replaced; given the list
                // [a, b] and the items [b, c], the result is [a, b, c] with b replaced in place.
                var index = list.IndexOf(item);
                if (index >= 0) list[index] = item;
                else list.Add(item);
            }
            return list;
        }
    }
}
