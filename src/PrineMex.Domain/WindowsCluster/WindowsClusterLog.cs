using System;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;

namespace PrineMex.Domain.WindowsCluster
{
    /// <summary>
    /// Entity mapped by WindowsClusterLogMap.
    /// </summary>
    public class WindowsClusterLog
    {
        public int Id { get; set; }

        public PrineMex.Domain.Enums.LogAction? Action { get; set; }

        public DateTime EventTimeCreated { get; set; }

        public int EventId { get; set; }

        public int EventLevelId { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual WindowsCluster WindowsCluster { get; set; }

        public virtual NtlogMessage NtlogMessage { get; set; }

        /// <summary>
        /// The event's message text as the scan read it, for an event whose message is not stored (not stored).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string MessageContent { get; set; }

        public virtual WindowsClusterNode WindowsClusterNode { get; set; }

        public virtual WindowsClusterNode WindowsClusterNodeSource { get; set; }

        public virtual WindowsClusterNode WindowsClusterNodeDestination { get; set; }

        public virtual HyperVGuest HyperVGuest { get; set; }

        public int WindowsClusterId { get; set; }

        public int EventMessageId { get; set; }

        public int? WindowsClusterNodeScannedId { get; set; }

        public int? WindowsClusterNodeSourceId { get; set; }

        public int? WindowsClusterNodeDestinationId { get; set; }

        public int? HyperVGuestId { get; set; }
    }
}
