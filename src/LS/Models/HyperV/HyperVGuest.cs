using System;

namespace LS.Models.HyperV
{
    /// <summary>
    /// A virtual machine of a Hyper-V host (table Ralvorix.HyperVGuests). AssetId is the host,
    /// GuestAssetId the guest when it is scanned as an asset of its own.
    /// </summary>
    public class HyperVGuest
    {
        public int HyperVGuestId { get; set; }
        public int AssetId { get; set; }
        public int? GuestAssetId { get; set; }
        public string Name { get; set; }
        public int? EnabledState { get; set; }
        public int? HealthState { get; set; }
        public int? Memory { get; set; }
        public string InstanceId { get; set; }
        public DateTime LastChanged { get; set; }
        public string HostName { get; set; }
    }
}
