using System.Collections.Generic;

namespace Ralvorix.Scanning
{
    /// <summary>
    /// The fields every agent scan file shares, read first to tell the platform.
    /// </summary>
    public class ComputerScanResult
    {
        public ScanResultType ScanResultType { get; set; }

        public string LsAgentVersion { get; set; }

        public LinkedList<string> MacAddresses { get; set; }
    }
}
