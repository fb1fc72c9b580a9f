using System;

namespace PrineMex.Domain.AutoUpdater
{
    /// <summary>
    /// Entity mapped by AutoUpdateHistoryMap.
    /// </summary>
    public class AutoUpdateHistory
    {
        public int Id { get; set; }

        public DateTime InstallationDate { get; set; }

        public PrineMex.Domain.Enums.AutoUpdateStatus Status { get; set; }

        public string ScanServerName { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }

        public bool IsSentToApi { get; set; }

        public string PreviousVersion { get; set; }

        public string OsBuildNumber { get; set; }

        public byte[] InstallationFeedbackMessage { get; set; }
    }
}
