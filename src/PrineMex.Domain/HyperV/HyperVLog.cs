using System;
using PrineMex.Domain;

namespace PrineMex.Domain.HyperV
{
    /// <summary>
    /// Entity mapped by HyperVLogMap.
    /// </summary>
    public class HyperVLog
    {
        public int Id { get; set; }

        public PrineMex.Domain.Enums.LogAction? Action { get; set; }

        public DateTime EventTimeCreated { get; set; }

        public int EventId { get; set; }

        public int EventLevelId { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual NtlogMessage NtlogMessage { get; set; }

        /// <summary>
        /// The event's message text as the scan read it, for an event whose message is not stored (not stored).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string MessageContent { get; set; }

        public virtual Asset HyperVHostScanned { get; set; }

        public virtual Asset HyperVHostSource { get; set; }

        public virtual Asset HyperVHostDestination { get; set; }

        public virtual HyperVGuest HyperVGuest { get; set; }

        public int EventMessageId { get; set; }

        public int? HyperVHostScannedId { get; set; }

        public int? HyperVHostSourceId { get; set; }

        public int? HyperVHostDestinationId { get; set; }

        public int? HyperVGuestId { get; set; }
    }
}
