namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The state of an automatic update on a scan server, and the outcome kept in its history.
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
        Success = Successful,
        Failed
    }
}
