using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SoftwareMap.
    /// </summary>
    public class Software
    {
        public int SoftwareID { get; set; }

        public int AssetID { get; set; }

        public int SoftID { get; set; }

        public string SoftwareVersion { get; set; }

        public DateTime? Installdate { get; set; }

        public DateTime Lastchanged { get; set; }

        public bool? CurrentUser { get; set; }

        public bool? MSI { get; set; }

        public virtual SoftwareUni SoftwareUni { get; set; }

        /// <summary>
        /// Whether the software is approved in the software list (tblSoftwareUni.Approved 1).
        /// </summary>
        public bool Validated => SoftwareUni?.Approved == 1;

        /// <summary>
        /// When the software was last scanned: the row is written by each scan.
        /// </summary>
        public DateTime DateScanned => Lastchanged;
    }
}
