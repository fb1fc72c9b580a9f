using System;

namespace LS.Models.AssetRadar
{
    /// <summary>
    /// A scanning server's Asset Radar state (tsysASServers): whether its network driver can
    /// capture traffic, whether Asset Radar is on, and the requests the page makes of it.
    /// </summary>
    public class AssetRadarServer
    {
        public string ServerName { get; set; }
        /// <summary>
        /// 0 off, 1 logging only, 2 on.
        /// </summary>
        public short IsAssetRadarEnabled { get; set; }
        public bool IsAssetRadarCompatible { get; set; }
        public DateTime? AssetRadarCompatibleLastScanned { get; set; }
        public bool CheckAssetRadarCompatibilityNow { get; set; }
        public bool InstallAssetRadarDriverNow { get; set; }

        /// <summary>
        /// Whether the server's service polled the database in the last 90 seconds.
        /// </summary>
        public bool IsServiceRunning { get; set; }
    }
}
