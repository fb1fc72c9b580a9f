using System;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by AzureDequeueLogEntryMap.
    /// </summary>
    public class AzureDequeueLogEntry
    {
        public int Id { get; set; }

        public string AssetName { get; set; }

        public DateTime Timestamp { get; set; }

        public string ResourceId { get; set; }

        public string ResourceType { get; set; }

        public string OperationName { get; set; }

        public string Status { get; set; }

        public string SubStatus { get; set; }

        public DateTime ObtainedDate { get; set; }

        public DateTime? StatusCheckTime { get; set; }

        public int RetryCount { get; set; }

        public string ResourceGroupId { get; set; }

        public string TenantId { get; set; }

        public string Location { get; set; }

        public string SubscriptionId { get; set; }

        public string IdentityQueryType { get; set; }

        public int? AzureIdentityKey { get; set; }

        public virtual AzureIdentity AzureIdentity { get; set; }
    }
}
