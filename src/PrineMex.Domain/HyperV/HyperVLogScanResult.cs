using System.Collections.Generic;

namespace PrineMex.Domain.HyperV
{
    /// <summary>
    /// Event logs read from a Hyper-V host, and the errors met while reading them.
    /// </summary>
    public class HyperVLogScanResult
    {
        public List<HyperVLog> Logs { get; set; } = new List<HyperVLog>();

        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
    }
}
