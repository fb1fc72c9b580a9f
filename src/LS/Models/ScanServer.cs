using System;

namespace LS.Models
{
    /// <summary>
    /// A scanning server: one row of tsysASServers, which each scanning service keeps up to date
    /// (Servicelastpolled is its heartbeat, Version the service's version).
    /// </summary>
    public class ScanServer
    {
        public string ServerName { get; set; }
        public DateTime ServiceLastPolled { get; set; }
        public string Version { get; set; }
        public int ConcurrentThreads { get; set; }
        /// <summary>
        /// 0 off, 1 logging only, 2 on.
        /// </summary>
        public short IsAssetRadarEnabled { get; set; }

        /// <summary>
        /// Whether this server downloads the updates for all servers.
        /// </summary>
        public bool IsAutoUpdateFetcher { get; set; }
        public bool IsFetcherCheckingForUpdates { get; set; }
        public bool IsCheckForUpdatesTriggeredByUser { get; set; }
        public bool IsAutoUpdateTriggeredByUser { get; set; }
        public bool IsAutoUpdateInstalling { get; set; }
        public DateTime? LastTimeCheckedForUpdates { get; set; }
        public string AutoUpdateFeedbackMessage { get; set; }
        public int AutoUpdateType { get; set; }
        public string AvailableUpdateInstallationTimeFrameStart { get; set; }
        public string AvailableUpdateInstallationTimeFrameEnd { get; set; }

        /// <summary>
        /// Whether the service has polled the database in the last 90 seconds, by the
        /// database's clock.
        /// </summary>
        public bool IsOnline(DateTime databaseTime)
        {
            return ServiceLastPolled >= databaseTime.AddSeconds(-90);
        }
        public bool Is64bit { get; set; }
    }
}
