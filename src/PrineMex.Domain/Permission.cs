using System.Collections.Generic;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by PermissionMap.
    /// </summary>
    public class Permission
    {
        public virtual ICollection<Role> Roles { get; set; } = new List<Role>();

        public int Id { get; set; }

        /// <summary>
        /// The permission's id (the PermissionId column that Id maps).
        /// </summary>
        public int PermissionId => Id;

        public string Name { get; set; }

        public string Icon { get; set; }
    }
}
