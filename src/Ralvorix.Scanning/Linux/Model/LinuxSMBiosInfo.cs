using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// The SMBIOS structures reported by a Linux agent.
    /// </summary>
    public class LinuxSMBiosInfo
    {
        public SMBiosItem SystemInfo { get; set; }

        public SMBiosItem BootStatus { get; set; }

        public SMBiosItem BaseBoardInfo { get; set; }

        public SMBiosItem BiosBiosInfo { get; set; }

        public SMBiosItem MemoryControllerInfo { get; set; }

        public SMBiosItem Enclosure { get; set; }

        public List<SMBiosItem> MemoryModuleInfo { get; set; }

        public List<SMBiosItem> MemoryDeviceInfo { get; set; }

        public List<SMBiosItem> ProcessorInfo { get; set; }
    }
}
