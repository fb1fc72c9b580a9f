using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using PrineMex.Domain.vCenter;
using PrineMex.Utilities.Logging;
using VMware.Vim;
using Snapshot = PrineMex.Domain.vCenter.Snapshot;

namespace PrineMex.SA.Vmware
{
    /// <summary>
    /// The mapping helpers of the vCenter client that turn vSphere data objects into the stored
    /// vCenter entities.
    /// </summary>
    public partial class VCenterClient
    {
        /// <summary>
        /// NetworkType of a physical NIC, a VMkernel NIC and a service-console NIC of an ESXi host.
        /// </summary>
        private const int PhysicalNetwork = 0;
        private const int VirtualNetwork = 1;
        private const int ConsoleNetwork = 2;

        /// <summary>
        /// vCenter and ESXi hosts present self-signed certificates, so every certificate is accepted
        /// for the scan.
        /// </summary>
        private static bool Validate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return true;
        }

        private static Snapshot GetSnapshot(VirtualMachineSnapshotTree tree)
        {
            return new Snapshot
            {
                InternalKey = tree.Snapshot?.Value,
                Name = tree.Name,
                CreateTime = tree.CreateTime
            };
        }

        /// <summary>
        /// A network card of a guest as VMware Tools reports it; the first IPv4 address (with its
        /// subnet mask) is the card's address, IPv6 addresses are listed apart.
        /// </summary>
        private static VmwareGuestNetwork GetVmwareGuestNetwork(GuestNicInfo nic)
        {
            var addresses = nic.IpConfig?.IpAddress ?? new NetIpConfigInfoIpAddress[0];
            var ipv4 = addresses.FirstOrDefault(a => IsFamily(a.IpAddress, AddressFamily.InterNetwork));
            var ipv4Text = ipv4?.IpAddress ?? nic.IpAddress?.FirstOrDefault(a => IsFamily(a, AddressFamily.InterNetwork));
            var ipv6 = addresses.Select(a => a.IpAddress).Concat(nic.IpAddress ?? new string[0])
                .Where(a => IsFamily(a, AddressFamily.InterNetworkV6)).Distinct().ToArray();

            return new VmwareGuestNetwork
            {
                Mac = nic.MacAddress?.ToUpperInvariant(),
                Name = nic.Network,
                IsConnected = nic.Connected,
                IpAddress = ipv4Text,
                SubnetMask = ipv4 != null ? PrefixToMask(ipv4.PrefixLength) : null,
                Ipv6Addresses = ipv6.Length > 0 ? string.Join(",", ipv6) : null,
                DnsAddresses = nic.DnsConfig?.IpAddress != null ? string.Join(",", nic.DnsConfig.IpAddress) : null,
                DomainName = nic.DnsConfig?.DomainName,
                Ipv4DhcpEnabled = nic.IpConfig?.Dhcp?.Ipv4?.Enable,
                Ipv6DhcpEnabled = nic.IpConfig?.Dhcp?.Ipv6?.Enable
            };
        }

        private static VmwareNetwork GetVmwareNetwork(PhysicalNic nic)
        {
            var ip = nic.Spec?.Ip;
            return new VmwareNetwork
            {
                InternalKey = nic.Key,
                Name = nic.Device,
                Mac = nic.Mac?.ToUpperInvariant(),
                IpAddress = ip?.IpAddress,
                SubnetMask = ip?.SubnetMask,
                Ipv6Addresses = GetIpv6Addresses(ip),
                Speed = nic.LinkSpeed?.SpeedMb,
                NetworkType = PhysicalNetwork
            };
        }

        private static VmwareNetwork GetVmwareNetwork(HostVirtualNic nic)
        {
            return CreateVmwareNetwork(nic, VirtualNetwork);
        }

        private static VmwareNetwork GetVmwareVConsoleNetwork(HostVirtualNic nic)
        {
            return CreateVmwareNetwork(nic, ConsoleNetwork);
        }

        private static VmwareNetwork CreateVmwareNetwork(HostVirtualNic nic, int networkType)
        {
            var ip = nic.Spec?.Ip;
            return new VmwareNetwork
            {
                InternalKey = nic.Key,
                Name = nic.Device,
                Mac = nic.Spec?.Mac?.ToUpperInvariant(),
                IpAddress = ip?.IpAddress,
                SubnetMask = ip?.SubnetMask,
                Ipv6Addresses = GetIpv6Addresses(ip),
                Mtu = nic.Spec?.Mtu,
                NetworkType = networkType
            };
        }

        /// <summary>
        /// Logs that an ESXi host was found as a member of a cluster.
        /// </summary>
        private static void RegisterEsxi(Esxi esxi)
        {
            Logging.LogSection(LogSection.VmwareScan, LogLevel.Info, $"ESXi host {esxi.Hostname ?? esxi.InternalKey} is a member of a cluster");
        }

        /// <summary>
        /// A storage DRS rule of a datastore cluster. Type tells the kind of rule: 1 VM affinity,
        /// 2 VM anti-affinity, 3 VM-host, 4 dependency, 5 virtual disk, 6 virtual disk anti-affinity,
        /// 0 any other.
        /// </summary>
        private static DatastoreClusterDrsPodConfigRule GetDatastoreClusterDrsPodConfigRule(ClusterRuleInfo rule)
        {
            int type;
            switch (rule)
            {
                case ClusterAffinityRuleSpec _:
                    type = 1;
                    break;
                case ClusterAntiAffinityRuleSpec _:
                    type = 2;
                    break;
                case ClusterVmHostRuleInfo _:
                    type = 3;
                    break;
                case ClusterDependencyRuleInfo _:
                    type = 4;
                    break;
                case VirtualDiskRuleSpec _:
                    type = 5;
                    break;
                case VirtualDiskAntiAffinityRuleSpec _:
                    type = 6;
                    break;
                default:
                    type = 0;
                    break;
            }

            return new DatastoreClusterDrsPodConfigRule
            {
                Name = rule.Name,
                Enabled = rule.Enabled,
                Type = type
            };
        }

        private static DatastoreClusterDrsVmOverride GetDatastoreClusterDrsVmOverride(StorageDrsVmConfigInfo config)
        {
            return new DatastoreClusterDrsVmOverride
            {
                Enabled = config.Enabled,
                Behaviour = config.Behavior,
                IntraVmAffinity = config.IntraVmAffinity,
                IntraVmAntiAffinity = config.IntraVmAntiAffinity?.Name
            };
        }

        private static string GetIpv6Addresses(HostIpConfig ip)
        {
            var addresses = ip?.IpV6Config?.IpV6Address?.Select(a => a.IpAddress).Where(a => !string.IsNullOrWhiteSpace(a)).ToArray();
            return addresses?.Length > 0 ? string.Join(",", addresses) : null;
        }

        private static bool IsFamily(string address, AddressFamily family)
        {
            return IPAddress.TryParse(address, out var parsed) && parsed.AddressFamily == family;
        }

        /// <summary>
        /// The dotted IPv4 subnet mask of a prefix length (24 gives 255.255.255.0).
        /// </summary>
        private static string PrefixToMask(int prefixLength)
        {
            var bits = prefixLength <= 0 ? 0u : prefixLength >= 32 ? uint.MaxValue : uint.MaxValue << (32 - prefixLength);
            return new IPAddress(new[] { (byte)(bits >> 24), (byte)(bits >> 16), (byte)(bits >> 8), (byte)bits }).ToString();
        }
    }
}
