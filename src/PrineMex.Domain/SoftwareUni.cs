using System;
using System.Collections.Generic;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SoftwareUniMap.
    /// </summary>
    public class SoftwareUni
    {
        public int SoftID { get; set; }

        public string SoftwareName { get; set; }

        public string SoftwarePublisher { get; set; }

        public int Approved { get; set; }

        public int OSType { get; set; }

        public DateTime Added { get; set; }

        public virtual ICollection<LinuxSoftware> LinuxSoftwares { get; set; } = new List<LinuxSoftware>();

        public virtual ICollection<MacApplication> MacApplications { get; set; } = new List<MacApplication>();

        public virtual ICollection<Software> Softwares { get; set; } = new List<Software>();
    }
}
