using System;

namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Entity mapped by ExchangeActiveSyncDeviceMap.
    /// </summary>
    public class ExchangeActiveSyncDevice
    {
        public int Id { get; set; }

        public int ServerId { get; set; }

        public string ClientType { get; set; }

        public string DeviceAccessControlRule { get; set; }

        public string DeviceAccessState { get; set; }

        public string DeviceAccessStateReason { get; set; }

        public string DeviceActiveSyncVersion { get; set; }

        public string DeviceFriendlyName { get; set; }

        public string Name { get; set; }

        public string DeviceId { get; set; }

        public string DeviceModel { get; set; }

        public string DeviceOs { get; set; }

        public string DevicePolicyApplicationStatus { get; set; }

        public string DeviceType { get; set; }

        public string DeviceUserAgent { get; set; }

        public DateTime? DeviceWipeRequestTime { get; set; }

        public DateTime? DeviceWipeSentTime { get; set; }

        public DateTime? DeviceWipeAckTime { get; set; }

        public DateTime? FirstSyncTime { get; set; }

        public Guid? Guid { get; set; }

        public string Identity { get; set; }

        public DateTime? LastPolicyUpdateTime { get; set; }

        public DateTime? LastSyncAttemptTime { get; set; }

        public DateTime? LastSuccessSync { get; set; }

        public string LastDeviceWipeRequestor { get; set; }

        public string Mailbox { get; set; }

        public string DeviceImei { get; set; }

        public string DeviceOSLanguage { get; set; }

        public string DevicePhoneNumber { get; set; }

        public string DeviceMobileOperator { get; set; }

        public int? NumberOfFoldersSynced { get; set; }
    }
}
