using System;
using PrineMex.Domain;

namespace PrineMex.Domain.HyperV
{
    /// <summary>
    /// Entity mapped by HyperVGuestMap.
    /// </summary>
    public class HyperVGuest
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public string Name { get; set; }

        public int? EnabledState { get; set; }

        public int? HealthState { get; set; }

        public DateTime LastChanged { get; set; }

        public int? Memory { get; set; }

        public string InstanceId { get; set; }

        public int? GuestAssetId { get; set; }

        public virtual Asset Asset { get; set; }
    }
}
