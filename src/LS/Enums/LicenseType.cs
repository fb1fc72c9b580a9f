namespace LS.Enums
{
    /// <summary>
    /// The edition a licence is for.
    /// </summary>
    public enum LicenseType
    {
        Trial = 1,
        Pro = 2,
        Enterprise = 3
    }
}
