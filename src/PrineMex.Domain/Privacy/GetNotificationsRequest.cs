using System;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// Asks the metrics service for the notifications meant for this installation.
    /// </summary>
    public class GetNotificationsRequest
    {
        public Guid Installstate { get; set; }
    }
}
