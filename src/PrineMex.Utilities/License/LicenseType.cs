namespace PrineMex.Utilities.License
{
    /// <summary>
    /// The kind of licence; Unlicensed when no readable key is stored (the service then runs on its trial).
    /// </summary>
    public enum LicenseType
    {
        Unknown,
        Unlicensed,
        Recon,
        Bronze,
        Gold,
        Unlimited,
        Empty,
        Expired,
        Legacy,
        Repackaging,
        /// <summary>A trial runs without a licence key.</summary>
        Trial = Unlicensed,
        /// <summary>A key of no known type.</summary>
        Invalid = Unknown,
    }
}
