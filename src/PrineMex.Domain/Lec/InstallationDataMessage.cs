using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// Installation status sent to the cloud platform: database details (full sends only), the
    /// size of the asset journal and one entry per scanning server.
    /// </summary>
    public class InstallationDataMessage : LecObject
    {
        public OnPremToLecMessageAction Action { get; set; }

        public DatabaseInfo DbInfo { get; set; }

        public decimal AssetJournalSizeInMb { get; set; }

        public int AssetJournalSizeInRows { get; set; }

        public List<ScanServerData> Data { get; } = new List<ScanServerData>();
    }
}
