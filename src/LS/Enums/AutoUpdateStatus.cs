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
        Failed
    }
}
