namespace LS.Models.Cloud
{
    /// <summary>
    /// The sync state of the cloud link (TsysCloudConfiguration.Status), as the scanning
    /// service's cloud agent sets it.
    /// </summary>
    public enum CloudConfigurationStatus
    {
        NotConnected = 0,
        Active = 1,
        Syncing = 2,
        SyncingWithErrors = 3,
        ConnectedWithError = 4,
        Error_Token = 5,
        PushToCloudStarting = 6,
        PushingToCloud = 7,
        LicenseTokenIncorrect = 8,
        Disabled = 9,
        Unlinking = 10,
        RemoveInitiated = 11,
        InError = 12,
        ConfigurationBroken = 13,
        ReadOnly = 14,
        Connected = 15,
        PUBLIC_KEY_SHARED = 16
    }
}
