using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Notifications
{
    /// <summary>
    /// A notification as the metrics service sends it; the notification manager stores it as a Notification when
    /// its prerequisites hold.
    /// </summary>
    public class CloudNotification
    {
        public Guid Id { get; set; }

        public string Content { get; set; }

        /// <summary>Null when the service sets no end; the manager then keeps it 30 days.</summary>
        public DateTime? ExpirationDate { get; set; }

        /// <summary>The notification category's id.</summary>
        public int Category { get; set; }

        /// <summary>SQL that must return a row for the notification to apply; empty for none.</summary>
        public string PrerequisiteSql { get; set; }

        /// <summary>The permissions a user needs to see it; empty for everyone.</summary>
        public List<int> RequiredPermissions { get; set; }
    }
}
