using System.Collections.Generic;

namespace PrineMex.Domain.WindowsCluster
{
    /// <summary>
    /// Hyper-V event logs read from a Windows cluster node, and the errors met while reading them.
    /// </summary>
    public class WindowsClusterLogScanResult
    {
        public List<WindowsClusterLog> Logs { get; set; } = new List<WindowsClusterLog>();

        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
    }
}
