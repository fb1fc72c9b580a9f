namespace PrineMex.Domain.Lec.Enums
{
    /// <summary>
    /// State of the cloud link (CloudConfiguration.Status, stored as its number; the web console
    /// reads the same numbers).
    /// </summary>
    public enum CloudConfigurationStatus
    {
        NotConnected = 0,
        Active = 1,
        Syncing = 2,
        SyncingWithErrors = 3,
        ConnectedWithError = 4,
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
        PUBLIC_KEY_SHARED = 16,
        PushingFailed = 17,
        PushingOverdue = 18
    }
}
