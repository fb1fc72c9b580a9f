namespace LS.Models.Cloud
{
    /// <summary>
    /// State of a licence token refresh asked for from the web console
    /// (TsysCloudConfiguration.RefreshLicenseTokenStatus).
    /// </summary>
    public enum RefreshTokenStatus
    {
        Ok = 0,
        RefreshRequested = 1,
        Loading = 2,
        CouldntConnect = 3,
        RequestError = 4
    }
}
