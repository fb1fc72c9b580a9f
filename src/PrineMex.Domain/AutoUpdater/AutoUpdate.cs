namespace PrineMex.Domain.AutoUpdater
{
    /// <summary>
    /// Entity mapped by AutoUpdateMap.
    /// </summary>
    public class AutoUpdate
    {
        public int Id { get; set; }

        public string VersionInternal { get; set; }

        public int Severity { get; set; }

        public byte[] ZipFile { get; set; }

        public bool IsValid { get; set; }

        public int SpaceRequiredMb { get; set; }

        public string Description { get; set; }

        public bool IsManualInstallationRequired { get; set; }

        /// <summary>
        /// VersionInternal as a version number, for ordering; null when it is not one. Setting it sets VersionInternal.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public System.Version Version
        {
            get => System.Version.TryParse(VersionInternal, out var version) ? version : null;
            set => VersionInternal = value?.ToString();
        }
    }
}
