using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by LinuxSoftwareMap.
    /// </summary>
    public class LinuxSoftware
    {
        public int Id { get; set; }

        /// <summary>
        /// The package name as a Linux agent reports it; the table keeps the name in the software
        /// catalogue (SoftwareUniId) instead.
        /// </summary>
        [NotMapped]
        public string Name { get; set; }

        public int AssetId { get; set; }

        public int SoftwareUniId { get; set; }

        public string Version { get; set; }

        public string Release { get; set; }

        public string Architecture { get; set; }

        public string Desired { get; set; }

        public string Status { get; set; }

        public string Error { get; set; }

        public string InstallDate { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual SoftwareUni SoftwareUni { get; set; }
    }
}
