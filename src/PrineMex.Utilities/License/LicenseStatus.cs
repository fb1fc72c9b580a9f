namespace PrineMex.Utilities.License
{
    /// <summary>
    /// The state of a licence or trial.
    /// </summary>
    public enum LicenseStatus
    {
        Valid,
        Expired,
        /// <summary>A trial of an install from before trial dates were kept.</summary>
        Legacy,
        /// <summary>The key's data do not verify.</summary>
        Invalid,
        /// <summary>The order is on the blacklist: the service may not run.</summary>
        Blacklisted,
        Blocked = Blacklisted,
    }
}
