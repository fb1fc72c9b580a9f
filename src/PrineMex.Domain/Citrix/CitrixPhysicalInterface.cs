using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixPhysicalInterfaceMap.
    /// </summary>
    public class CitrixPhysicalInterface
    {
        public int InterfaceId { get; set; }

        public int PoolId { get; set; }

        public string DeviceName { get; set; }

        public string Mac { get; set; }

        public long? Mtu { get; set; }

        public long? Speed { get; set; }

        public string Ip { get; set; }

        public string Dns { get; set; }

        public string Gateway { get; set; }

        public string Netmask { get; set; }

        public string Vendor { get; set; }

        public DateTime? LastUpdated { get; set; }

        public bool? CurrentlyAttached { get; set; }

        public bool? DisallowUnplug { get; set; }

        public string IpV6 { get; set; }

        public string Device { get; set; }

        public string IpConfigurationMode { get; set; }

        public string IpV6ConfigurationMode { get; set; }

        public string IpV6Gateway { get; set; }

        public bool? Managed { get; set; }

        public bool? Management { get; set; }

        public bool? Physical { get; set; }

        public string PrimaryAddressType { get; set; }

        public bool? Carier { get; set; }

        public bool? Duplex { get; set; }

        public string DeviceId { get; set; }

        public string PciBusPath { get; set; }

        public string VendorId { get; set; }

        public string VendorName { get; set; }

        public string HostUuid { get; set; }

        public string InterfaceUuid { get; set; }

        public virtual ICollection<CitrixHost> Hosts { get; set; } = new List<CitrixHost>();

        public virtual ICollection<CitrixNetwork> Networks { get; set; } = new List<CitrixNetwork>();

        public virtual CitrixPool Pool { get; set; }

        /// <summary>
        /// Whether the interface is plugged in (currently attached).
        /// </summary>
        public bool Enabled => CurrentlyAttached == true;
    }
}
