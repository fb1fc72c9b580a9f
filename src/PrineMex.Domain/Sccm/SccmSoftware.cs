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

        /// <summary>
        /// The same software as the other: name, version and publisher equal (without regard to case).
        /// </summary>
        public bool IsSimilarTo(SccmSoftware other)
        {
            return string.Equals(DisplayName, other.DisplayName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Version, other.Version, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Publisher, other.Publisher, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the entry is software and not the text of a PowerShell script that SCCM inventoried (one that
        /// starts with its param block).
        /// </summary>
        public bool IsNotParamScript()
        {
            var name = (DisplayName ?? string.Empty).TrimStart();
            return !(name.StartsWith("param", StringComparison.OrdinalIgnoreCase) && name.Contains("("));
        }
    }
}
