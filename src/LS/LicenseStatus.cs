namespace LS
{
    /// <summary>
    /// The state of the web console's licence.
    /// </summary>
    public enum LicenseStatus
    {
        NoKey,
        Valid,
        Expired,
        Invalid,
        InvalidKeyForCompany,
        Banned,
        TrialAlreadyUsed
    }
}
