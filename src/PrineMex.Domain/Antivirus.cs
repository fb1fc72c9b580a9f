using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AntivirusMap.
    /// </summary>
    public class Antivirus
    {
        public int Id { get; set; }

        public string DisplayName { get; set; }

        public bool? onAccessScanningEnabled { get; set; }

        public bool? productUpToDate { get; set; }

        public DateTime LastChanged { get; set; }

        public int? ProductState { get; set; }

        public int AssetID { get; set; }

        public virtual Asset Asset { get; set; }
    }
}
