using System.Collections.Generic;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by RoleMap.
    /// </summary>
    public class Role
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public virtual ICollection<Permission> Permissions { get; set; } = new List<Permission>();
    }
}
