using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by MacApplicationMap.
    /// </summary>
    public class MacApplication
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public int SoftId { get; set; }

        public string Version { get; set; }

        public DateTime? InstallDate { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual SoftwareUni SoftwareUni { get; set; }
    }
}
