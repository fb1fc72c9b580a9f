using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LS.Enums;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// Reading the cached helpdesk tables (CacheController) and handing out copies of them;
    /// changes reset the cached table so that it is read again.
    /// </summary>
    internal static class HelpdeskCache
    {
        public static Dictionary<int, T> Get<T>(CacheItem item)
        {
            return (Dictionary<int, T>)(object)CacheController.GetFromCache(item) ?? new Dictionary<int, T>();
        }

        public static Dictionary<int, T> Clone<T>(CacheItem item, Func<T, T> clone)
        {
            return Get<T>(item).ToDictionary(x => x.Key, x => clone(x.Value));
        }

        public static T GetOne<T>(CacheItem item, int id, Func<T, T> clone) where T : class
        {
            T value;
            return Get<T>(item).TryGetValue(id, out value) ? clone(value) : null;
        }

        public static void Reset(params CacheItem[] items)
        {
            foreach (CacheItem item in items)
            {
                CacheController.SetCacheItem(item, null);
            }
        }

        /// <summary>
        /// Runs an INSERT and gives the identity of the new row.
        /// </summary>
        public static int Insert(string sql, params IDbDataParameter[] parameters)
        {
            object id = DB.ExecuteScalar(sql + "; SELECT CAST(SCOPE_IDENTITY() AS int)", parameters);
            return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id, CultureInfo.InvariantCulture);
        }
    }
}
