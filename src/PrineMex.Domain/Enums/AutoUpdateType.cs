namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// How a scan server takes automatic updates (tsysASServers.AutoUpdateType).
    /// </summary>
    public enum AutoUpdateType : short
    {
        None = 0,
        Disabled = None,
        Off = None,
        DownloadAndInstall = 1
    }
}
