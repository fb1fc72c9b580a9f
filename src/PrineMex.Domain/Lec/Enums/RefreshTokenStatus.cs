namespace PrineMex.Domain.Lec.Enums
{
    /// <summary>
    /// Outcome of the last licence token refresh (stored in RefreshLicenseTokenStatus).
    /// </summary>
    public enum RefreshTokenStatus
    {
        Ok = 0,
        RefreshRequested = 1,
        CouldntConnect = 3,
        RequestError = 4
    }
}
