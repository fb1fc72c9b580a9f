using System.Management;
using PrineMex.Domain.WindowsCluster;

namespace Ralvorix.Scanning.Wmi
{
    /// <summary>
    /// Reads the failover cluster a Windows host belongs to over WMI.
    /// </summary>
    public interface IWmiWindowsClusterNodeManager
    {
        WindowsCluster ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions);
    }
}
