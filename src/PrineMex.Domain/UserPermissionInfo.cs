using System.Collections.Generic;

namespace PrineMex.Domain
{
    /// <summary>
    /// One permission an active user holds, directly or through a role; or, grouped, every
    /// permission of one user.
    /// </summary>
    public class UserPermissionInfo
    {
        public UserPermissionInfo()
        {
        }

        public UserPermissionInfo(int userId, List<int> permissionIds)
        {
            this.UserId = userId;
            this.PermissionIds = permissionIds;
        }

        public int UserId { get; set; }

        public int PermissionId { get; set; }

        public List<int> PermissionIds { get; set; }
    }
}
