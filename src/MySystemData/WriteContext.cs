/*
 * Saves entities by attaching them to a new MySystemDbContext with an explicit state, and deletes
 * rows by filter. Failures are traced and reported as false. Single-item inserts and updates wrap
 * the model in a one-item list and share Save. Save copies each related model's ID into the
 * matching foreign key and clears the navigation before saving, then restores every navigation in
 * finally so callers get their objects back as they were.
 */
using Lanravia.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Lanravia.MySystemData
{
    /// <summary>
    /// 写入：每次调用一个上下文。实体以脱离状态进出，导航属性只用来取外键，不会被再次写入
    /// </summary>
    public class WriteContext
    {
        public bool InsertEntity<T>(T model) where T : class, IModels
        {
            return InsertListEntity<T>(new List<T> { model });
        }

        public bool InsertListEntity<T>(IList<T> list) where T : class, IModels
        {
            return Save(list, EntityState.Added);
        }

        public bool UpdateEntity<T>(T model) where T : class, IModels
        {
            return UpdateListEntity<T>(new List<T> { model });
        }

        public bool UpdateListEntity<T>(IList<T> list) where T : class, IModels
        {
            return Save(list, EntityState.Modified);
        }

        public bool DeleteEntity<T>(Expression<Func<T, bool>> linqWhere) where T : class, IModels
        {
            try
            {
                using (var db = new MySystemDbContext())
                {
                    var set = db.Set<T>();
                    // Matching rows are loaded first because RemoveRange works on tracked
                    // entities. A filter that matches nothing still returns true.
                    set.RemoveRange(set.Where(linqWhere).ToList());
                    db.SaveChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                return false;
            }
        }

        private static bool Save<T>(IList<T> list, EntityState state) where T : class, IModels
        {
            // A null or empty list returns false without opening the database.
            if (list == null || list.Count == 0) return false;
            var navs = MySystemDbContext.ReferenceNavigations(typeof(T));
            // Captures every navigation value before any are cleared, indexed as
            // [item][navigation], so they can be restored afterwards.
            var saved = list.Select(m => navs.Select(p => p.GetValue(m)).ToArray()).ToList();
            try
            {
                using (var db = new MySystemDbContext())
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        for (int n = 0; n < navs.Count; n++)
                        {
                            // 外键未设置时取导航属性的ID，然后断开导航，避免把关联实体再写一遍
                            var related = saved[i][n];
                            // The foreign key is found by name as the navigation name plus Id, for
                            // example Admin gives AdminId. Both that value and the related ID are
                            // unboxed as long.
                            var fk = typeof(T).GetProperty(navs[n].Name + "Id");
                            if (related != null && fk != null)
                            {
                                var id = (long)related.GetType().GetProperty("ID").GetValue(related);
                                // A key set by the caller wins. AdminId 5 with a related ID 9
                                // stays 5, AdminId 0 takes 9, and a related ID of 0 copies
                                // nothing.
                                if (id > 0 && (long)fk.GetValue(list[i]) == 0) fk.SetValue(list[i], id);
                            }
                            // Cleared even when no foreign key property exists, so the related
                            // entity never enters the graph being saved.
                            navs[n].SetValue(list[i], null);
                        }
                        // Setting the state attaches the detached entity. Modified marks every
                        // column as changed.
                        db.Entry(list[i]).State = state;
                    }
                    // All items are saved in one SaveChanges call, which EF runs in a single
                    // transaction, so a failure saves none of the list.
                    db.SaveChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                return false;
            }
            finally
            {
                // Runs on success and on failure, putting back the navigation values captured
                // before the save.
                for (int i = 0; i < list.Count; i++)
                    for (int n = 0; n < navs.Count; n++)
                        navs[n].SetValue(list[i], saved[i][n]);
            }
        }
    }
}
