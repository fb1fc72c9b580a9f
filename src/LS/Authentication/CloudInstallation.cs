namespace LS.Authentication
{
    /// <summary>
    /// An installation as the cloud platform made it known: its key, its site and the client
    /// credentials the scanning service signs in with.
    /// </summary>
    public class CloudInstallation
    {
        public string InstallationId { get; set; }
        public string SiteId { get; set; }
        public string SiteName { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
