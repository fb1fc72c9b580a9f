using System.Collections.Generic;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// One network interface of an SNMP device (a row of IF-MIB's ifTable and ifXTable) with the
    /// addresses, VLANs and devices found behind it. Values are kept as the agent returned them.
    /// </summary>
    public class InterfaceInfo
    {
        public string Index { get; set; }

        public string Descr { get; set; }

        public string Type { get; set; }

        public string MTU { get; set; }

        /// <summary>Bits per second (ifSpeed).</summary>
        public string Speed { get; set; }

        /// <summary>Megabits per second (ifHighSpeed).</summary>
        public string HighSpeed { get; set; }

        public string PhysAddress { get; set; }

        public string AdminStatus { get; set; }

        public string OperStatus { get; set; }

        public string Alias { get; set; }

        public string Name { get; set; }

        public string IpAddress { get; set; }

        public string Mask { get; set; }

        public string DefaultGateway { get; set; }

        /// <summary>Set for a port that links to another switch, whose devices are not stored.</summary>
        public bool IsUplink { get; set; }

        public List<string> vlans = new List<string>();

        /// <summary>MAC addresses learned on the port.</summary>
        public List<string> connectedDevices = new List<string>();
    }
}
