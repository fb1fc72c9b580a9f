using System;

namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// Entity mapped by SccmSoftwareMap.
    /// </summary>
    public class SccmSoftware
    {
        public int Id { get; set; }

        public int SccmAssetId { get; set; }

        public string DisplayName { get; set; }

        public string Version { get; set; }

        public string Publisher { get; set; }

        public DateTime? InstallDate { get; set; }

        public bool Is64Bit { get; set; }

        public virtual SccmAsset SccmAsset { get; set; }
    }
}
