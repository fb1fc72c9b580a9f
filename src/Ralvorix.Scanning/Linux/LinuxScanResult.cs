using System.Collections.Generic;
using PrineMex.Domain;
using Ralvorix.Scanning.Linux.Model;

namespace Ralvorix.Scanning.Linux
{
    /// <summary>
    /// A scan file of a Linux agent. The software rows are the stored entities, named by package.
    /// </summary>
    public class LinuxScanResult : ComputerScanResult
    {
        public LinuxSystemInfo SystemInfo { get; set; }

        public LinuxSMBiosInfo SmBiosInfo { get; set; }

        public List<LinuxHardDisk> HardDisks { get; set; }

        public List<LinuxVolume> Volumes { get; set; }

        public List<LinuxSoftware> Software { get; set; }

        public List<LinuxSoundCard> SoundCards { get; set; }

        public List<LinuxOpticalDrive> OpticalDrives { get; set; }

        public List<LinuxNetworkDetection> NetworkDetection { get; set; }

        public List<LinuxPciCard> GraphicsCards { get; set; }

        public List<LinuxPciCard> PciCards { get; set; }
    }
}
