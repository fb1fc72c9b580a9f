using System;
using System.Collections.Generic;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by NetworkInterfaceMap.
    /// </summary>
    public class AwsNetworkInterface
    {
        public int Id { get; set; }

        public int AwsInstanceId { get; set; }

        public string NetworkInterfaceId { get; set; }

        public string MacAddress { get; set; }

        public string PrivateDnsName { get; set; }

        public string PrivateIpAddress { get; set; }

        public string OwnerId { get; set; }

        public string SubnetId { get; set; }

        public bool? IsSourceDestChecked { get; set; }

        public string Status { get; set; }

        public DateTime? AttachTime { get; set; }

        public bool? IsDeleteOnTermination { get; set; }

        public string Description { get; set; }

        public string InterfaceType { get; set; }

        public string RequesterId { get; set; }

        public bool? IsRequesterManaged { get; set; }

        public string AvailabilityZone { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual ICollection<IpAddress> IpAddresses { get; set; } = new List<IpAddress>();
    }
}
