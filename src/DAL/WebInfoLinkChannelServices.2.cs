/*
 * Batch insert and batch delete for link channel records, both as static pass-through calls to the
 * write context inherited from the base class, returning that context's boolean result.
 */
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Lanravia.MySystemData;

namespace Lanravia.DAL
{
    /// <summary>
    /// 频道类型接口实现
    /// </summary>
    public partial class WebInfoLinkChannelServices : MySystemDataServiceBase<WebInfoLinkChannel>
    {
        #region 增
        /// <summary>
        /// 批量增加数据
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool Insert(IList<WebInfoLinkChannel> list)
        {
            // The whole list is handed over in one call rather than one record at a time.
            return WriteContext.InsertListEntity(list);
        }
        #endregion

        #region 删
        /// <summary>
        /// 批量删除数据
        /// </summary>
        /// <param name="idlist"></param>
        /// <returns></returns>
        public static bool DeleteList(IList<long> idlist)
        {
            // Rows are matched by membership of their ID in idlist, so duplicate IDs change
            // nothing: {3, 3, 7} targets rows 3 and 7.
            return WriteContext.DeleteEntity<WebInfoLinkChannel>(model => idlist.Contains(model.ID));
        }
        #endregion
    }
}
