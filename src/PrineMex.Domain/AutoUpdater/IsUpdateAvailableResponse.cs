namespace PrineMex.Domain.AutoUpdater
{
    /// <summary>
    /// The update server's answer to whether a newer version is available.
    /// </summary>
    public class IsUpdateAvailableResponse
    {
        public bool? ResultOk { get; set; }

        public bool? UpdateAvailable { get; set; }

        public string VersionToUpdateTo { get; set; }

        public string DownloadUrl { get; set; }

        public string FileHash { get; set; }

        public bool? IsManualInstallationRequired { get; set; }

        public int? SpaceRequiredMb { get; set; }

        public int? Severity { get; set; }

        public string Description { get; set; }

        public string ErrorMessage { get; set; }
    }
}
