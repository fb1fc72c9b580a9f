namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// The operating system details reported by a Mac agent.
    /// </summary>
    public class MacOSInfo
    {
        public string SystemVersion { get; set; }

        public string KernelVersion { get; set; }

        public string BootVolume { get; set; }

        public string BootMode { get; set; }

        public string ComputerName { get; set; }

        public string UserName { get; set; }

        public string SecureVirtualMemory { get; set; }

        public string SixtyFourBitKernelAndExts { get; set; }
    }
}
