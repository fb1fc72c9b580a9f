using System;

namespace PrineMex.Domain.Notifications
{
    /// <summary>
    /// Entity mapped by NotificationUserMap.
    /// </summary>
    public class NotificationUser
    {
        public NotificationUser()
        {
        }

        /// <summary>
        /// The entry that shows a notification to the user.
        /// </summary>
        public NotificationUser(UserPermissionInfo userPermissionInfo)
        {
            UserId = userPermissionInfo.UserId;
        }

        public int Id { get; set; }

        public Guid NotificationId { get; set; }

        public int UserId { get; set; }

        public virtual Notification Notification { get; set; }
    }
}
