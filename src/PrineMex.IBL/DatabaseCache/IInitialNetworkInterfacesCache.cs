/*
 * Declares the cache contracts for initial network interfaces, remote configuration rows, generic
 * scanning targets, scan-server rows, global configuration rows and MAC blacklist entries. Row
 * types extend ICachedData, with an int or a string as the type argument. Refresh methods take an
 * IDbConnection, optional in most of them, and often a nullable last-update time. Almost every row
 * member is get-only.
 */
using PrineMex.Domain;
using PrineMex.Utilities.Caching;
using System;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IBL.DatabaseCache
{
    public interface IInitialNetworkInterfacesCache
    {
        /// <summary>
        /// Update the local caching queue based upon the given date.
        /// </summary>
        /// <param name="lastUpdate">
        /// Instruct the method to update the cache starting from the given date
        /// if the given date is NULL the cache will return all records.
        /// </param>
        /// <param name="connection">
        /// Provide an opened connecion to the database.
        /// If NULL the method will retrieve the items from a database connection from the factory.
        /// </param>
        void Update( DateTime? lastUpdate, IDbConnection connection = null );

        /// <summary>
        /// Return the locally cached queued items.
        /// </summary>
        List<SystemInitialNetworkInterface> CachedItems();
    }

    /// <summary>
    /// One cached configuration row keyed by an int. It carries ConfigurationValueInternal and
    /// ConfigurationValue side by side. LastChanged is nullable, so a row may have no change time.
    /// </summary>
    public interface IRemoteConfigCachedRow : ICachedData<int>
    {
        PrineMex.Domain.Enums.ConfigurationCategory Category { get; }
        PrineMex.Domain.Enums.ConfigurationEnvironment Environment { get; }
        string ConfigurationKey { get; }
        string ConfigurationValueInternal { get; }
        string ConfigurationValue { get; }
        DateTime? LastChanged { get; }
    }

    /// <summary>
    /// T must be a reference type that implements IClonable&lt;T&gt;. ForceUpdate takes no
    /// last-update time, unlike Update, and both leave the connection optional.
    /// </summary>
    public interface IScanningTargetCache<T> where T : class, IClonable<T>
    {
        void Update(DateTime? lastUpdate, IDbConnection connection = null);
        void ForceUpdate(IDbConnection connection = null);

        IList<T> CachedItems { get; }
    }

    /// <summary>
    /// ThisServer exposes a single row apart from the lookups. GetData(string id) uses the same
    /// string key type that the rows declare through ICachedData&lt;string&gt;.
    /// </summary>
    public interface ITsysASServersCache
    {
        ITsysASServersCachedRow ThisServer { get; }
        /// <summary>
        /// Unlike the other cache contracts, this one requires the connection. Only the overload
        /// that takes a last-update time returns a bool.
        /// </summary>
        void Update(IDbConnection conn);
        bool Update(IDbConnection conn, DateTime? lastUpdate);
        ITsysASServersCachedRow GetData(string id);
        IEnumerable<ITsysASServersCachedRow> GetData();
    }

    /// <summary>
    /// Settings row for one scan server, keyed by a string. Is64BitServer and the three auto-update
    /// members at the end also have setters, so code holding a row can change them.
    /// </summary>
    public interface ITsysASServersCachedRow : ICachedData<string>
    {
        /// <summary>
        /// Non-nullable, unlike LastScan further down, so every row carries a value here.
        /// </summary>
        DateTime LastActiveScan { get; }
        bool activescanning { get; }
        int ActiveScanningMinRescanTime { get; }
        int ActiveScanningMaxRescanTime { get; }
        int ActiveScanningInterval { get; }
        bool RMADCOMP { get; }
        bool REFRADCOMP { get; }
        bool NAADCOMP { get; }
        bool NACOMP { get; }
        int NACOMPDAYS { get; }
        bool RMADUSER { get; }
        bool RMDIUSER { get; }
        bool RMDICOMP { get; }
        bool NADICOMP { get; }
        bool REFRADUSERS { get; }
        bool DELHIST { get; }
        int DELHISTDAYS { get; }
        int DELDEPLOYMENTLOGDAYS { get; }
        bool DELCOMP { get; }
        int DELCOMPDAYS { get; }
        int DELEVENTDAYS { get; }
        int DELSYSLOGDAYS { get; }
        int DELLOGONINFO { get; }
        int DELUptimeDays { get; }

        int ScanHistoryDays { get; }
        int DelConfigurationLogDays { get; }
        int DelLoginLogDays { get; }
        int DelPerformanceCounterDays { get; }
        int DelWindowsClusterLogsDays { get; }
        int DelHyperVLogsDays { get; }
        int DelSccmDataDays { get; }

        bool DELSCCMCOMP { get; }
        bool workgroupscanning { get; }
        bool MAKEACTIVE { get; }
        bool renamedComputerDetection { get; }
        bool ClearQueue { get; }
        bool DoFallbackScanning { get; }
        bool SADDCOMP { get; }
        bool SADDUSER { get; }
        string SMTPserver { get; }
        int SMTPport { get; }
        string SMTPFROM { get; }
        string SMTPFROMDISPLAY { get; }
        string SMTPusername { get; }
        string SMTPpassword { get; }
        bool SMTPAuthenticate { get; }
        bool SMTPUseSSL { get; }
        bool SendAlertreports { get; }
        bool SendEventAlerts { get; }
        bool MailServer { get; }
        bool EVinfo { get; }
        bool EVsuccess { get; }
        bool EVwarning { get; }
        bool EVfailure { get; }
        int ConcurrentThreads { get; }
        int IPScanThreads { get; }
        int MaxDeploymentThreads { get; }
        int Listenport { get; }
        bool enableWarrantyScanning { get; }


        bool EnableProxy { get; }
        string ProxyName { get; }
        int ProxyPort { get; }
        int ProxyTimeout { get; }
        bool EnableProxyAuth { get; }
        string ProxyLogin { get; }
        string ProxyPassword { get; }
        /// <summary>
        /// A nullable int next to ProxyPassword, so a row can hold a password with no key hash
        /// recorded.
        /// </summary>
        int? ProxyPasswordEncryptionKeyHash { get; }
        string ProxyDomain { get; }


        DateTime? LastScan { get; }
        bool ScanNow { get; }

        bool MailConfigOK();

        /// <summary>
        /// Returns a nullable TimeSpan per weekday, so a day may have no entry. IsScheduledNow
        /// receives the current time as an argument.
        /// </summary>
        TimeSpan? GetSchedule(DayOfWeek day);
        bool IsScheduledNow(DateTime now);

        bool Is64BitServer { get; set; }
        bool ScanLastLogon { get; }

        bool IsAssetRadarCompatible { get; }
        DateTime? AssetRadarCompatibleLastScanned { get; }
        bool CheckAssetRadarCompatibilityNow { get; }
        bool InstallAssetRadarDriverNow { get; }
        /// <summary>
        /// Typed as an int, unlike the bool flags around it, so it can hold more than two states.
        /// </summary>
        int IsAssetRadarEnabled { get; }
        bool NonActiveAssetRadarComp { get; }
        int NonActiveAssetRadarCompDays { get; }
        bool NonActiveAssetRadarCompUnknownOnly { get; }
        int NonActiveAssetRadarCompUnknownOnlyDays { get; }
        bool DelAssetRadarComp { get; }
        int DelAssetRadarDays { get; }
        bool DelAssetRadarCompUnknownOnly { get; }
        int DelAssetRadarCompUnknownOnlyDays { get; }
        int DelAssetRadarLogDays { get; }
        bool EnableAssetRecognition { get; }

        bool IsAutoUpdateFetcher { get; set; }
        PrineMex.Domain.Enums.AutoUpdateType AutoUpdateType { get; set; }
        bool IsAutoUpdateTriggeredByUser { get; set; }
    }

    /// <summary>
    /// Global configuration row keyed by a string. LatestLsAgentClientVersion is its only settable
    /// member.
    /// </summary>
    public interface ITsysConfigCachedRow : ICachedData<string>
    {
        int SchemaVersion { get; }
        bool DoNotShrinkLogFiles { get; }
        int WolPort { get; }
        string LatestLsPushVersion { get; }

        string LatestLsAgentClientVersion { get; set; }
        bool RenameWorkgroupCredential { get; }
        bool FirstRun { get; }
        string AssetState { get; }
        PrineMex.Domain.Enums.InstallationMode InstallationMode { get; }
    }

    /// <summary>
    /// MAC blacklist entry keyed by an int. Its only own member is a pattern string named Regex.
    /// </summary>
    public interface ITsysMacBlacklistCachedRow : ICachedData<int>
    {
        string Regex { get; }
    }
}
