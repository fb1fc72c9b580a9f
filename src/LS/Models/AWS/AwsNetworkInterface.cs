using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>
    /// A network interface of an instance (table dbo.EntAwsNetworkInterfaces) with its
    /// addresses.
    /// </summary>
    public class AwsNetworkInterface
    {
        public AwsNetworkInterface()
        {
            AwsIpAddresses = new List<string>();
        }

        public int AwsNetworkInterfaceId { get; set; }
        public int AwsInstanceId { get; set; }
        public string NetworkInterfaceId { get; set; }
        public string MacAddress { get; set; }
        public string PrivateDnsName { get; set; }
        public string PrivateIpAddress { get; set; }
        public string Status { get; set; }
        public List<string> AwsIpAddresses { get; set; }
    }
}
