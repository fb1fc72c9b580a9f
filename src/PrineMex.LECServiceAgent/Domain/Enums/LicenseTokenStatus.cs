namespace PrineMex.LECServiceAgent.Domain.Enums
{
    /// <summary>
    /// Outcome of checking the stored licence token.
    /// </summary>
    public enum LicenseTokenStatus
    {
        Valid = 0,
        Invalid = 1,
        Expired = 2,
        InvalidForInstallation = 3,
        NoPublicKey = 4,
        Error = 5
    }
}
