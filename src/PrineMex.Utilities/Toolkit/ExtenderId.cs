namespace PrineMex.Utilities.Toolkit
{
    /// <summary>
    /// The scanners that add assets besides the service's own scan, numbered as the asset's
    /// ScannedBy flags.
    /// </summary>
    public enum ExtenderId
    {
        AssetRadar = 8
    }
}
