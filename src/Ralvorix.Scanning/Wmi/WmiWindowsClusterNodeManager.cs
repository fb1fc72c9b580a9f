using System;
using System.Management;
using PrineMex.Domain.WindowsCluster;
using PrineMex.Utilities.Logging;

namespace Ralvorix.Scanning.Wmi
{
    /// <summary>
    /// Reads the failover cluster of a host from the cluster WMI provider (root\MSCluster): its name, fully
    /// qualified name and the address of its core IP address resource. Null when the host is in no cluster.
    /// </summary>
    public class WmiWindowsClusterNodeManager : IWmiWindowsClusterNodeManager
    {
        public WindowsCluster ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var host = scope.Path.Server;
            var clusterScope = new ManagementScope($@"\\{host}\root\MSCluster", connectionOptions);
            try
            {
                clusterScope.Connect();
                WindowsCluster cluster = null;
                using (var searcher = new ManagementObjectSearcher(clusterScope, new ObjectQuery("SELECT Name, Fqdn FROM MSCluster_Cluster")))
                {
                    foreach (ManagementObject item in searcher.Get())
                    {
                        using (item)
                        {
                            var name = item["Name"] as string;
                            cluster = new WindowsCluster { Name = name, Fqdn = item["Fqdn"] as string ?? name };
                        }
                    }
                }

                if (cluster != null)
                    cluster.IpAddress = ReadClusterAddress(clusterScope);
                return cluster;
            }
            catch (ManagementException ex)
            {
                Logging.LogSection(LogSection.WindowsCluster, LogLevel.Debug, ex, $"{host} is not a failover cluster node or its cluster cannot be read");
                return null;
            }
            catch (UnauthorizedAccessException ex)
            {
                Logging.LogSection(LogSection.WindowsCluster, LogLevel.Debug, ex, $"No access to the cluster provider on {host}");
                return null;
            }
        }

        private static string ReadClusterAddress(ManagementScope scope)
        {
            using (var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT PrivateProperties, OwnerGroup, Type FROM MSCluster_Resource WHERE Type = 'IP Address'")))
            {
                foreach (ManagementObject resource in searcher.Get())
                {
                    using (resource)
                    {
                        if (!string.Equals(resource["OwnerGroup"] as string, "Cluster Group", StringComparison.OrdinalIgnoreCase))
                            continue;
                        if (resource["PrivateProperties"] is ManagementBaseObject properties)
                            return properties["Address"] as string;
                    }
                }
            }
            return null;
        }
    }
}
