namespace LS.Models.AirWatch
{
    /// <summary>
    /// A device managed by AirWatch, scanned as an asset.
    /// </summary>
    public class AirWatchDevice
    {
        public int AirWatchDeviceId { get; set; }
        public int? AssetId { get; set; }
    }
}
