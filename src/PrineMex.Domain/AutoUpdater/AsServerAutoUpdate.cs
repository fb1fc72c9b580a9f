using System;

namespace PrineMex.Domain.AutoUpdater
{
    /// <summary>
    /// Entity mapped by AsServerAutoUpdateMap.
    /// </summary>
    public class AsServerAutoUpdate
    {
        public int Id { get; set; }

        public int Status { get; set; }

        public DateTime InstallationDate { get; set; }

        public string ScanServerName { get; set; }

        public int AutoUpdateId { get; set; }
    }
}
