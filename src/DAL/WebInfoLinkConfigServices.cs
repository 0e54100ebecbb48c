/*
 * Static write and lookup helpers for WebInfoLinkConfig rows, each a thin call into WriteContext
 * or GetAllList from MySystemDataServiceBase. WebInfoLinkChannelServices relies on this class to
 * clear a channel's settings when that channel is deleted.
 */
using Lanravia.Models;
using Lanravia.MySystemData;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Lanravia.DAL
{
    /// <summary>
    /// Data access for channel form settings. Its table is mapped in
    /// WebInfoLinkConfigServices.2.cs.
    /// </summary>
    public partial class WebInfoLinkConfigServices : MySystemDataServiceBase<WebInfoLinkConfig>
    {
        /// <summary>
        /// //插入数据
        /// </summary>
        public static long Insert(WebInfoLinkConfig model)
        {
            // A false result from InsertEntity becomes -1. On success the model's ID is returned
            // as it stands afterwards.
            if (WriteContext.InsertEntity(model))
            {
                return model.ID;
            }
            return -1;
        }
        /// <summary>
        /// //插入数据
        /// </summary>
        /// <param name="list">插入集合</param>
        public static bool InsertList(IList<WebInfoLinkConfig> list)
        {
            return WriteContext.InsertListEntity(list);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(WebInfoLinkConfig model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(IList<WebInfoLinkConfig> list)
        {
            return WriteContext.UpdateListEntity(list);
        }

        /// <summary>
        /// 根据ID删除记录
        /// </summary>
        /// <param name="id">唯一标识</param>
        public static bool DeletebyId(long id)
        {
            return WriteContext.DeleteEntity<WebInfoLinkConfig>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // Deletes every row whose ID is in idlist. An empty list matches nothing.
            return WriteContext.DeleteEntity<WebInfoLinkConfig>(model => idlist.Contains(model.ID));
        }


        /// <summary>
        /// 根据ID获取记录
        /// </summary>
        /// <param name="Id">唯一标识</param>
        public static WebInfoLinkConfig GetModelbyId(long Id)
        {
            // Returns null when GetAllList yields null or an empty list, and otherwise its first
            // element.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }
    }
}
