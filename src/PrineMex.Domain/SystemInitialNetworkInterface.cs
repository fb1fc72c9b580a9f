using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemInitialNetworkInterfaceMap.
    /// </summary>
    public class SystemInitialNetworkInterface
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string IpStart { get; set; }

        public string IpEnd { get; set; }

        public string IpSubnet { get; set; }

        public string IpMachine { get; set; }

        public string SystemInterfaceId { get; set; }

        public string MacAddress { get; set; }

        public bool EnabledForAssetRadar { get; set; }

        public DateTime LastChanged { get; set; }

        public string ScanServer { get; set; }

        public string CloudId { get; set; }

        /// <summary>
        /// Takes the interface's current addresses and names from the interface as the machine reports it now; the
        /// user's choice (EnabledForAssetRadar) and the row's identity stay.
        /// </summary>
        public void UpdateSystemInitialNetworkInterface(SystemInitialNetworkInterface current)
        {
            Name = current.Name;
            Description = current.Description;
            IpStart = current.IpStart;
            IpEnd = current.IpEnd;
            IpSubnet = current.IpSubnet;
            IpMachine = current.IpMachine;
            MacAddress = current.MacAddress;
        }
    }
}
