using System;

namespace LS.Models.Citrix
{
    /// <summary>
    /// A virtual machine of a XenServer host (assetbasicinfo.CitrixGuests); Icon is the 16x16
    /// image of its asset type.
    /// </summary>
    public class CitrixGuest
    {
        public int AssetId { get; set; }
        public int? HostId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public int GuestId { get; set; }
        public int? ApplianceId { get; set; }
        public string Description { get; set; }
        public long? Memory { get; set; }
        public long? CpuCount { get; set; }
        public string State { get; set; }
        public string PowerState { get; set; }
        public DateTime? LastUpdated { get; set; }
        public DateTime? StartTime { get; set; }
    }
}
