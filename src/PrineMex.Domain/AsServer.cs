using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by AsServerMap.
    /// </summary>
    public class AsServer
    {
        public string Servername { get; set; }

        public bool ActiveScanning { get; set; }

        public int Listenport { get; set; }

        public int ConcurrentThreads { get; set; }

        public int IpScanThreads { get; set; }

        public bool RmadComp { get; set; }

        public bool NaadComp { get; set; }

        public bool RmadUser { get; set; }

        public bool Makeactive { get; set; }

        public bool DelHist { get; set; }

        public int DelHistDays { get; set; }

        public bool DelComp { get; set; }

        public int DelCompDays { get; set; }

        public bool NaComp { get; set; }

        public int NaCompDays { get; set; }

        public int DelEventDays { get; set; }

        public int DelSysLogDays { get; set; }

        public bool RefRadComp { get; set; }

        public bool RefRadUsers { get; set; }

        public bool SendAlertreports { get; set; }

        public bool SendEventAlerts { get; set; }

        public bool Mailnow { get; set; }

        public bool IpScannow { get; set; }

        public bool Day1rep { get; set; }

        public bool Day2rep { get; set; }

        public bool Day3rep { get; set; }

        public bool Day4rep { get; set; }

        public bool Day5rep { get; set; }

        public bool Day6rep { get; set; }

        public bool Day7rep { get; set; }

        public DateTime Day1timerep { get; set; }

        public DateTime Day2timerep { get; set; }

        public DateTime Day3timerep { get; set; }

        public DateTime Day4timerep { get; set; }

        public DateTime Day5timerep { get; set; }

        public DateTime Day6timerep { get; set; }

        public DateTime Day7timerep { get; set; }

        public bool RmdiUser { get; set; }

        public bool RmdiComp { get; set; }

        public bool NadiComp { get; set; }

        public bool EvInfo { get; set; }

        public bool EvSuccess { get; set; }

        public bool EvUptime { get; set; }

        public short DelUptimeDays { get; set; }

        public bool EvWarning { get; set; }

        public bool EvFailure { get; set; }

        public short DelLogonInfo { get; set; }

        public bool IsDomain { get; set; }

        public string DNSName { get; set; }

        public bool SmtpUseSsl { get; set; }

        public bool EnableProxy { get; set; }

        public string ProxyName { get; set; }

        public short? ProxyPort { get; set; }

        public bool EnableProxyAuth { get; set; }

        public bool EnableWarrantyScanning { get; set; }

        public string ProxyLogin { get; set; }

        public string ProxyPassword { get; set; }

        public string ProxyDomain { get; set; }

        public short? ProxyPasswordKeyHash { get; set; }

        public string CurrentUser { get; set; }

        public bool RenamedComputerDetection { get; set; }

        public DateTime LastActiveScan { get; set; }

        public int DelDeploymentLogDays { get; set; }

        public short ScanHistoryDays { get; set; }

        public short DelWindowsClusterLogsDays { get; set; }

        public short DelHyperVLogsDays { get; set; }

        public short ActiveScanningMaxRescanTime { get; set; }

        public short ActiveScanningMinRescanTime { get; set; }

        public short ActiveScanningInterval { get; set; }

        public bool ClearQueue { get; set; }

        public bool Mailserver { get; set; }

        public short Delconfigurationlogdays { get; set; }

        public short Delloginlogdays { get; set; }

        public short ProxyTimeout { get; set; }

        public bool DoFallbackScanning { get; set; }

        public bool IsPerformanceCounterTargetCreated { get; set; }

        public bool IsAssetRadarCompatible { get; set; }

        public short IsAssetRadarEnabled { get; set; }

        public DateTime? AssetRadarCompatibleLastScanned { get; set; }

        public bool InstallAssetRadarDriverNow { get; set; }

        public bool CheckAssetRadarCompatibilityNow { get; set; }

        public bool DelAssetRadarComp { get; set; }

        public bool DelAssetRadarCompUnknownOnly { get; set; }

        public short DelAssetRadarLogDays { get; set; }

        public short DelAssetRadarDays { get; set; }

        public bool? EnableAssetRecognition { get; set; }

        public bool SaddComp { get; set; }

        public bool SaddUser { get; set; }

        public bool ScanLastLogon { get; set; }

        public bool DelSccmComp { get; set; }

        public short DelSccmDataDays { get; set; }

        public short DelPerformanceCounterDays { get; set; }

        public short? MaxDeploymentThreads { get; set; }

        public string CloudId { get; set; }

        public string Version { get; set; }

        public DateTime? AvailableUpdateInstallationTimeFrameStart { get; set; }

        public DateTime? AvailableUpdateInstallationTimeFrameEnd { get; set; }

        public bool IsAutoUpdateFetcher { get; set; }

        public PrineMex.Domain.Enums.AutoUpdateType AutoUpdateType { get; set; }

        public bool IsAutoUpdateTriggeredByUser { get; set; }

        public bool IsCheckForUpdatesTriggeredByUser { get; set; }

        public bool IsAutoUpdateInstalling { get; set; }

        public DateTime? LastTimeCheckedForUpdates { get; set; }

        public bool TriggerAutoUpdateJobs { get; set; }

        public bool IsFetcherCheckingForUpdates { get; set; }

        public string AutoUpdateFeedbackMessage { get; set; }
    }
}
