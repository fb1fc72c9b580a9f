using System.Collections.Generic;
using PrineMex.Domain.Notifications;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// The notifications the metrics service has for this installation.
    /// </summary>
    public class GetNotificationsResponse
    {
        public bool ResultOk { get; set; }

        public string ErrorMessage { get; set; }

        public List<CloudNotification> Notifications { get; set; }
    }
}
