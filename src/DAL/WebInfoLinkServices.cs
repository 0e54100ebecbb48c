using Lanravia.Models;
using Lanravia.MySystemData;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Lanravia.Enum;

namespace Lanravia.DAL
{

    /// <summary>
    /// Data access for per-site links. Its mapping is in WebInfoLinkServices.2.cs; the
    /// WebInfoLinkConfig table is mapped by WebInfoLinkConfigServices.
    /// </summary>
    public partial class WebInfoLinkServices : MySystemDataServiceBase<WebInfoLink>
    {
        //获取实体类对应的表名
        public static string TableName()
        {
            return LinkChannelTypeManager.GetTable(typeof(WebInfoLink).Name);
        }

        /// <summary>
        /// //插入数据
        /// </summary>
        public static long Insert(WebInfoLink model)
        {
            // Returns the database-assigned ID, or -1 if the insert failed.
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
        public static bool InsertList(IList<WebInfoLink> list)
        {
            // Used by the site copy to write all translated links in one call.
            return WriteContext.InsertListEntity(list);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(WebInfoLink model)
        {
            return WriteContext.UpdateEntity(model);
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        public static bool Update(IList<WebInfoLink> list)
        {
            return WriteContext.UpdateListEntity(list);
        }

        /// <summary>
        /// 根据ID删除记录
        /// </summary>
        /// <param name="id">唯一标识</param>
        public static bool DeletebyId(long id)
        {
            return WriteContext.DeleteEntity<WebInfoLink>(model => model.ID == id);
        }

        public static bool DeleteList(IList<long> idlist)
        {
            // An empty id list deletes nothing.
            return WriteContext.DeleteEntity<WebInfoLink>(model => idlist.Contains(model.ID));
        }

        /// <summary>
        /// 根据ID获取记录
        /// </summary>
        /// <param name="Id">唯一标识</param>
        public static WebInfoLink GetModelbyId(Int64 Id)
        {
            // Returns the single match or null.
            var list = GetAllList(1, model => model.ID == Id, model => model.ID);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

    

     
    }
}
