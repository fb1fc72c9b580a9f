using System.Collections.Generic;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by NetworkInterfaceMap.
    /// </summary>
    public class NetworkInterface
    {
        public int Id { get; set; }

        public int ResourceGroupId { get; set; }

        public int? AzureVirtualMachineId { get; set; }

        public int? NetworkSecurityGroupId { get; set; }

        public string AzureId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string ProvisioningState { get; set; }

        public string MacAddress { get; set; }

        public bool IsAcceleratedNetworkingEnabled { get; set; }

        public bool IsIpForwardingEnabled { get; set; }

        public bool IsPrimaryNetworkInterface { get; set; }

        public string InternalDnsNameLabel { get; set; }

        public string InternalDomainNameSuffix { get; set; }

        public string InternalFqdn { get; set; }

        public string DnsServersInternal { get; set; }

        public string AppliedDnsServersInternal { get; set; }

        public string Tags { get; set; }

        public virtual ICollection<NetworkInterfaceIpConfiguration> IpConfigurations { get; set; } = new List<NetworkInterfaceIpConfiguration>();

        public virtual NetworkSecurityGroup NetworkSecurityGroup { get; set; }
    }
}
