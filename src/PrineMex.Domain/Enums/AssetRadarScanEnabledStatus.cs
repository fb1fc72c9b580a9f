namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The values of a scan server's IsAssetRadarEnabled (as the web console's server page shows them).
    /// </summary>
    public static class AssetRadarScanEnabledStatus
    {
        public const int Off = 0;

        /// <summary>Devices are listened for and logged, not scanned.</summary>
        public const int LoggingOnly = 1;

        public const int On = 2;
    }
}
