using System.Collections.Generic;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// An Azure identity that dequeue log entries can refer to (AzureDequeueLogEntry.AzureIdentityKey).
    /// </summary>
    public class AzureIdentity
    {
        public int Id { get; set; }

        public virtual ICollection<AzureDequeueLogEntry> AzureDequeueLogEntries { get; set; } = new List<AzureDequeueLogEntry>();
    }
}
