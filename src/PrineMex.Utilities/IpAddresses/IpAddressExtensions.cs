using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Utilities.IpAddresses
{
    /// <summary>
    /// Finds which of the scan server's interfaces shares a subnet with an address.
    /// </summary>
    public static class IpAddressExtensions
    {
        /// <summary>
        /// The first interface whose subnet (address AND mask) holds the address; null when none
        /// does, when the list is null or when the address is no IPv4 address.
        /// </summary>
        public static IPv4AndMask FindIpAddressInSubnetOfIpAddresses(this IPAddress ipAddress, List<IPv4AndMask> ipv4AndMasks)
        {
            if (ipAddress == null || ipv4AndMasks == null || ipAddress.AddressFamily != AddressFamily.InterNetwork)
            {
                return null;
            }

            var address = ipAddress.GetAddressBytes();
            return ipv4AndMasks.FirstOrDefault(i => i?.IPv4Address != null && i.SubnetMask != null && InSameSubnet(address, i.IPv4Address.GetAddressBytes(), i.SubnetMask.GetAddressBytes()));
        }

        public static IPv4AndMask FindIpAddressInSubnetOfIpAddresses(this string ipAddress, List<IPv4AndMask> ipv4AndMasks)
        {
            if (string.IsNullOrWhiteSpace(ipAddress) || !IPAddress.TryParse(ipAddress.Trim(), out var address))
            {
                return null;
            }

            return address.FindIpAddressInSubnetOfIpAddresses(ipv4AndMasks);
        }

        private static bool InSameSubnet(byte[] address, byte[] interfaceAddress, byte[] mask)
        {
            if (interfaceAddress.Length != address.Length || mask.Length != address.Length)
            {
                return false;
            }

            for (var i = 0; i < address.Length; i++)
            {
                if ((address[i] & mask[i]) != (interfaceAddress[i] & mask[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
