using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace PrineMex.Utilities.IpAddresses
{
    /// <summary>
    /// IP address helpers of the scanner.
    /// </summary>
    public static class IpTools
    {
        /// <summary>
        /// The IPv4 address as the number the database sorts and compares on (a.b.c.d gives
        /// a*16777216 + b*65536 + c*256 + d); text that is no IPv4 address gives 0.
        /// </summary>
        public static long IPtoIPnumeric(this string ipAddress)
        {
            if (string.IsNullOrWhiteSpace(ipAddress) || !IPAddress.TryParse(ipAddress.Trim(), out var address) ||
                address.AddressFamily != AddressFamily.InterNetwork)
            {
                return 0;
            }

            return address.GetAddressBytes().Aggregate(0L, (number, b) => number * 256 + b);
        }

        /// <summary>
        /// True for an IPv4 link-local address (169.254.0.0/16), as a host gives itself when DHCP
        /// fails, and for an IPv6 link-local address.
        /// </summary>
        public static bool IsLinkLocal(string ipAddress)
        {
            if (string.IsNullOrWhiteSpace(ipAddress) || !IPAddress.TryParse(ipAddress.Trim(), out var address))
            {
                return false;
            }

            if (address.AddressFamily == AddressFamily.InterNetworkV6)
            {
                return address.IsIPv6LinkLocal;
            }

            var bytes = address.GetAddressBytes();
            return bytes[0] == 169 && bytes[1] == 254;
        }

        /// <summary>
        /// The first IPv4 address DNS gives for the FQDN, else for the host name; null when neither
        /// resolves.
        /// </summary>
        public static string GetIpAddressForFqdnOrHostName(string fqdn, string hostName)
        {
            return GetIpv4Address(fqdn) ?? GetIpv4Address(hostName);
        }

        private static string GetIpv4Address(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            try
            {
                return Dns.GetHostAddresses(name)
                    .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString();
            }
            catch (SocketException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// True for an IPv4 address in 10.0.0.0/8, 172.16.0.0/12 or 192.168.0.0/16.
        /// </summary>
        public static bool IsPrivateIp(string ipAddress)
        {
            if (string.IsNullOrWhiteSpace(ipAddress) || !IPAddress.TryParse(ipAddress.Trim(), out var address) || address.AddressFamily != AddressFamily.InterNetwork)
                return false;
            var b = address.GetAddressBytes();
            return b[0] == 10 || (b[0] == 172 && b[1] >= 16 && b[1] <= 31) || (b[0] == 192 && b[1] == 168);
        }

        /// <summary>
        /// True for an IPv4 address that is neither private nor reserved (loopback, link-local, this network,
        /// multicast and above).
        /// </summary>
        public static bool IsPublicIp(string ipAddress)
        {
            return IpNotReserved(ipAddress) && !IsPrivateIp(ipAddress);
        }

        /// <summary>
        /// False for an address that no device can hold: 0.0.0.0/8, loopback, link-local, multicast and above
        /// (224.0.0.0 and up), or text that is no IPv4 address.
        /// </summary>
        public static bool IpNotReserved(string ipAddress)
        {
            if (string.IsNullOrWhiteSpace(ipAddress) || !IPAddress.TryParse(ipAddress.Trim(), out var address) || address.AddressFamily != AddressFamily.InterNetwork)
                return false;
            var b = address.GetAddressBytes();
            return b[0] != 0 && b[0] != 127 && !(b[0] == 169 && b[1] == 254) && b[0] < 224;
        }

        /// <summary>
        /// The first IPv4 address of a host name (or the address itself), as text; empty text when
        /// the name does not resolve.
        /// </summary>
        public static string GetIpAddress(string hostName)
        {
            return GetIpv4Address(hostName) ?? string.Empty;
        }

        /// <summary>
        /// The first address of a host name, IPv4 before IPv6; null when the name does not resolve.
        /// </summary>
        public static IPAddress GetIpAddressFromHostName(string hostName)
        {
            if (string.IsNullOrWhiteSpace(hostName))
            {
                return null;
            }

            try
            {
                var addresses = Dns.GetHostAddresses(hostName.Trim());
                return addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.FirstOrDefault();
            }
            catch (SocketException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The DNS name of an address by reverse lookup; empty text when there is none, or when the
        /// lookup only gives the scan server's own name (as resolvers do for addresses they do not
        /// know).
        /// </summary>
        public static string GetDnsNameForIpAddressExcludeScanServerName(string ipAddress, string scanServerName)
        {
            if (string.IsNullOrWhiteSpace(ipAddress) || !IPAddress.TryParse(ipAddress.Trim(), out var address))
            {
                return string.Empty;
            }

            try
            {
                string name = Dns.GetHostEntry(address).HostName;
                if (string.IsNullOrWhiteSpace(name) || name == address.ToString())
                {
                    return string.Empty;
                }

                string shortName = name.Split('.')[0];
                return string.Equals(shortName, scanServerName, StringComparison.OrdinalIgnoreCase) && !IPAddress.IsLoopback(address)
                    && !Dns.GetHostAddresses(Dns.GetHostName()).Contains(address)
                    ? string.Empty
                    : name;
            }
            catch (SocketException)
            {
                return string.Empty;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
