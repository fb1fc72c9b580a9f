using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// The web console's roles with their members, cached by role id.
    /// </summary>
    public static class WebroleController
    {
        internal static object Load()
        {
            Dictionary<int, WebRole> roles = ModelLoader.Load<WebRole>(DB.ExecuteDataset("SELECT * FROM tsysRoles ORDER BY Name")).ToDictionary(r => r.RoleID);
            foreach (DataRow row in DB.ExecuteDataset("SELECT RoleID, Member FROM tsysRoleMembers").Rows)
            {
                WebRole role;
                if (roles.TryGetValue(Convert.ToInt32(row["RoleID"]), out role))
                {
                    role.Members.Add(Convert.ToString(row["Member"]));
                }
            }
            return roles;
        }

        /// <summary>
        /// The permissions of each role (tsysRolePermissions), by role id: the cache entry
        /// Permissions, which the knowledge base dialogs lock while they list the categories.
        /// </summary>
        internal static object LoadPermissions()
        {
            return DB.ExecuteDataset("SELECT RoleID, PermissionID FROM tsysRolePermissions").Rows.Cast<DataRow>()
                .GroupBy(r => Convert.ToInt32(r["RoleID"])).ToDictionary(g => g.Key, g => g.Select(r => Convert.ToInt32(r["PermissionID"])).ToList());
        }

        public static Dictionary<int, WebRole> GetCachedWebRoles()
        {
            return ((Dictionary<int, WebRole>)(object)CacheController.GetFromCache(CacheItem.WebRoles) ?? new Dictionary<int, WebRole>()).ToDictionary(r => r.Key, r => r.Value.Clone());
        }
    }
}
