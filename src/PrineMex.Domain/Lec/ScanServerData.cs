using System;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// Scan figures of one scanning server, as reported to the cloud.
    /// </summary>
    public class ScanServerData
    {
        public string ScanServerName { get; set; }

        public string ScanServerVersion { get; set; }

        public int NewAssetsLast30Days { get; set; }

        public int TotalScannedAssets { get; set; }

        public DateTime? LastScannedAt { get; set; }

        public string LastScannedMessage { get; set; }

        public ScanServerStatus ScanServerStatus { get; set; }

        public ScanServerRole ScanServerPriority { get; set; }
    }
}
