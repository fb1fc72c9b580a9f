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

        /// <summary>The IPv4 address as a number, most significant byte first (10.0.0.1 gives 167772161).</summary>
        public static uint IPAddressToNumber(this IPAddress address)
        {
            var bytes = address.GetAddressBytes();
            return ((uint)bytes[0] << 24) | ((uint)bytes[1] << 16) | ((uint)bytes[2] << 8) | bytes[3];
        }

        /// <summary>The dotted IPv4 address of a number.</summary>
        public static string NumberToIPAddress(this uint number)
        {
            return string.Join(".", (number >> 24) & 0xFF, (number >> 16) & 0xFF, (number >> 8) & 0xFF, number & 0xFF);
        }

        /// <summary>The first address of the subnet (address AND mask).</summary>
        public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress subnetMask)
        {
            var a = address.GetAddressBytes();
            var m = subnetMask.GetAddressBytes();
            return new IPAddress(a.Select((b, i) => (byte)(b & m[i])).ToArray());
        }

        /// <summary>
        /// The broadcast address of an address and mask given as text; null when either is no
        /// IPv4 address.
        /// </summary>
        public static IPAddress GetBroadcastAddress(this string ipAddress, string subnetMask)
        {
            if (!IPAddress.TryParse(ipAddress ?? string.Empty, out var address) || address.AddressFamily != AddressFamily.InterNetwork
                || !IPAddress.TryParse(subnetMask ?? string.Empty, out var mask) || mask.AddressFamily != AddressFamily.InterNetwork)
            {
                return null;
            }

            return address.GetBroadcastAddress(mask);
        }

        /// <summary>The last address of the subnet (address OR NOT mask).</summary>
        public static IPAddress GetBroadcastAddress(this IPAddress address, IPAddress subnetMask)
        {
            var a = address.GetAddressBytes();
            var m = subnetMask.GetAddressBytes();
            return new IPAddress(a.Select((b, i) => (byte)(b | ~m[i])).ToArray());
        }
    }
}
