using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Notifications
{
    /// <summary>
    /// Entity mapped by NotificationMap.
    /// </summary>
    public class Notification
    {
        public Guid Id { get; set; }

        public int NotificationCategoryId { get; set; }

        public string Content { get; set; }

        public DateTime ExpirationDate { get; set; }

        public virtual ICollection<NotificationUser> Users { get; set; } = new List<NotificationUser>();

        public virtual NotificationCategory Category { get; set; }
    }
}
