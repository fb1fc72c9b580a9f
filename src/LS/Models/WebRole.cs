using System;
using System.Collections.Generic;

namespace LS.Models
{
    /// <summary>
    /// A role of the web console (tsysRoles) with the Windows users and groups that get it
    /// (tsysRoleMembers).
    /// </summary>
    [Serializable]
    public class WebRole : CachedModel
    {
        public WebRole()
        {
            Members = new List<string>();
        }

        public int RoleID { get; set; }
        public string Name { get; set; }
        public List<string> Members { get; set; }

        public WebRole Clone()
        {
            var copy = (WebRole)CloneModel();
            copy.Members = new List<string>(Members);
            return copy;
        }
    }
}
