using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>
    /// A network interface of a resource group or virtual machine (table NetworkInterfaces)
    /// with its IP configurations.
    /// </summary>
    public class NetworkInterface : AzureResource
    {
        public NetworkInterface()
        {
            IpConfigurations = new List<NetworkInterfaceIpConfiguration>();
        }

        public int ResourceGroupId { get; set; }
        public int? AzureVirtualMachineId { get; set; }
        public int? NetworkSecurityGroupId { get; set; }
        public string MacAddress { get; set; }
        public bool IsAcceleratedNetworkingEnabled { get; set; }
        public bool IsIpForwardingEnabled { get; set; }
        public bool IsPrimaryNetworkInterface { get; set; }
        public string InternalDnsNameLabel { get; set; }
        public string InternalDomainNameSuffix { get; set; }
        public string InternalFqdn { get; set; }
        public string DnsServers { get; set; }
        public string AppliedDnsServers { get; set; }
        public List<NetworkInterfaceIpConfiguration> IpConfigurations { get; set; }
    }
}
