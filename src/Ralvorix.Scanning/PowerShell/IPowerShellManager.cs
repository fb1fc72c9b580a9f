using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.WindowsCluster;

namespace Ralvorix.Scanning.PowerShell
{
    /// <summary>
    /// Reads event logs of a remote Windows host over PowerShell remoting. Failures are added to
    /// the errors list passed in, and what could be read is returned.
    /// </summary>
    public interface IPowerShellManager
    {
        /// <summary>
        /// The Hyper-V events logged on the host between the last scan (all when null) and the
        /// start of this scan.
        /// </summary>
        IEnumerable<HyperVLog> ScanHyperVLogs(string target, DateTime? lastHyperVLogScanDate, DateTime startCurrentHyperVLogsScan, SystemCredential credential, List<string> errors);

        /// <summary>
        /// The failover-cluster events logged on the node between the last scan (all when null) and
        /// the start of this scan.
        /// </summary>
        IEnumerable<WindowsClusterLog> ScanWindowsClusterHyperVLog(string target, DateTime? lastWindowsClusterLogScanDate, DateTime startCurrentWindowsClusterLogsScan, SystemCredential credential, List<string> errors);
    }
}
