namespace PrineMex.Domain
{
    /// <summary>
    /// One permission an active user holds, directly or through a role.
    /// </summary>
    public class UserPermissionInfo
    {
        public int UserId { get; set; }

        public int PermissionId { get; set; }
    }
}
