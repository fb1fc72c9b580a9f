using System.Collections.Generic;
using Ralvorix.Scanning.Mac.Model;

namespace Ralvorix.Scanning.Mac
{
    /// <summary>
    /// A scan file of a Mac agent.
    /// </summary>
    public class MacScanResult : ComputerScanResult
    {
        public MacOSInfo MacOSInfo { get; set; }

        public MacHwOverview MacHwOverview { get; set; }

        public List<MacHardDisk> MacHardDisks { get; set; }

        public List<MacApplication> MacApplicationList { get; set; }

        public List<MacDiscBurning> MacDiscBurning { get; set; }

        public List<MacMemory> MacMemories { get; set; }

        public List<MacModem> MacModems { get; set; }

        public List<MacDisplayDataType> MacDisplays { get; set; }

        public List<MacFireWire> MacFireWires { get; set; }

        public List<MacNetworkVolume> MacNetworkVolumes { get; set; }

        public List<MacNetwork> MacNetworks { get; set; }
    }
}
