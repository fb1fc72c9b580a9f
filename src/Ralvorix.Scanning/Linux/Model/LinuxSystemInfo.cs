namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// The system details reported by a Linux agent. TotalMemory is text with its unit, such as
    /// "16384000 kB".
    /// </summary>
    public class LinuxSystemInfo
    {
        public string NetworkNodeHostname { get; set; }

        public string KernelName { get; set; }

        public string KernelRelease { get; set; }

        public string KernelVersion { get; set; }

        public string MachineHardwareName { get; set; }

        public string ProcessorType { get; set; }

        public string HardwarePlatform { get; set; }

        public string OperatingSystem { get; set; }

        public string OSRelease { get; set; }

        public string Serial { get; set; }

        public string PCManufacturer { get; set; }

        public string TotalMemory { get; set; }

        public int CpuCount { get; set; }

        public string CpuName { get; set; }
    }
}
