namespace LS.Enums
{
    /// <summary>
    /// The state of a scanning server update (AutoUpdateHistory.AUH_Status), as the scanning
    /// service records it.
    /// </summary>
    public enum AutoUpdateStatus
    {
        PendingDownloadToServer,
        ReadyForDownload,
        Downloading,
        ValidatingForInstallation,
        PendingManualInstallation,
        Updating,
        Successful,
        Failed,
        // The names the server options page gives the states of an update it shows.
        Installed = Successful,
        ManualUpdateRequired = PendingManualInstallation,
        Reverted = Failed
    }
}
