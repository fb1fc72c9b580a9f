namespace Ralvorix.Scanning
{
    /// <summary>
    /// The platform an agent scan file comes from.
    /// </summary>
    public enum ScanResultType
    {
        Windows,
        Linux,
        Mac
    }
}
