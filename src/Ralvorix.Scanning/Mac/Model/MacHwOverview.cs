namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// The hardware overview reported by a Mac agent.
    /// </summary>
    public class MacHwOverview
    {
        public string MachineName { get; set; }

        public string MachineModel { get; set; }

        public string CPUType { get; set; }

        public string NrOfCPUs { get; set; }

        public string CPUSpeed { get; set; }

        public string L2CachePerCPU { get; set; }

        public string Memory { get; set; }

        public string BusSpeed { get; set; }

        public string BootROMVersion { get; set; }

        public string SerialNumber { get; set; }

        public string Packages { get; set; }

        public string PlatformUUID { get; set; }

        public string SMCVersionSystem { get; set; }
    }
}
