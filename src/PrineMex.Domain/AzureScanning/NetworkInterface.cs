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

        /// <summary>
        /// The DNS servers set on the interface, kept in DnsServersInternal (not stored themselves).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public List<string> DnsServers
        {
            get => AzureText.ToList(DnsServersInternal);
            set => DnsServersInternal = AzureText.FromList(value);
        }

        /// <summary>
        /// The DNS servers the interface uses, kept in AppliedDnsServersInternal (not stored
        /// themselves).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public List<string> AppliedDnsServers
        {
            get => AzureText.ToList(AppliedDnsServersInternal);
            set => AppliedDnsServersInternal = AzureText.FromList(value);
        }

        /// <summary>
        /// The resource's tags, kept in TagsInternal (not stored themselves).
        /// </summary>
        public IDictionary<string, string> Tags
        {
            get => AzureText.ToDictionary(TagsInternal);
            set => TagsInternal = AzureText.FromDictionary(value);
        }

        public virtual ICollection<NetworkInterfaceIpConfiguration> IpConfigurations { get; set; } = new List<NetworkInterfaceIpConfiguration>();

        public virtual NetworkSecurityGroup NetworkSecurityGroup { get; set; }
    }
}
