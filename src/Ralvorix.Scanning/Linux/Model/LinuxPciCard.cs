namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// One PCI or graphics card reported by a Linux agent.
    /// </summary>
    public class LinuxPciCard
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string DeviceId { get; set; }

        public string Manufacturer { get; set; }

        public string SubsystemName { get; set; }

        public string SubsystemManufacturer { get; set; }
    }
}
