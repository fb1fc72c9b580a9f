using System;
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    /// <summary>
    /// A signed-in user of a running session (Application["runningSessions"], keyed by session
    /// id).
    /// </summary>
    [Serializable]
    public class WebUser
    {
        public WebUser()
        {
            WebRoles = new List<Permission>();
            WindowsGroups = new List<string>();
        }

        public int AgentId { get; set; }
        public string UserName { get; set; }
        public string UserDomain { get; set; }
        public string Displayname { get; set; }
        public string IP { get; set; }
        public List<Permission> WebRoles { get; set; }
        public List<string> WindowsGroups { get; set; }

        /// <summary>
        /// The permission as the no-access page names it, e.g. "View Reports".
        /// </summary>
        public static string GetPermissionDescription(Permission permission)
        {
            return Strings.CamelCaseSplit(permission.ToString());
        }
    }
}
