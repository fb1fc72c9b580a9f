/*
 * Copies one DataRow of scan, retention, mail, proxy and auto-update settings into typed
 * properties in a single constructor pass, handing the lastscan and scannow columns to the
 * CachedSchedule base constructor. After construction most values are fixed, since their setters
 * are private; only Is64BitServer and the three auto-update properties can be changed from
 * outside. The base class is given its column-name parts through the four overrides, and the
 * explicit ITsysASServersCachedRow members forward LastScan, ScanNow, GetSchedule and
 * IsScheduledNow to it. MailConfigOK checks the stored SMTP fields and logs the first one found
 * missing.
 */
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Logging;
using System;
using System.Data;
namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Combines the schedule handling inherited from CachedSchedule with the setting columns read
    /// in the constructor; callers holding it as ITsysASServersCachedRow reach the schedule members
    /// only through the explicit implementation at the end of the class.
    /// </summary>
    public class TsysASServersCachedRow : CachedSchedule, ICachedData<string>, ITsysASServersCachedRow
    {
        /// <summary>
        /// Set once in the constructor and read only through EnableAssetRecognition, so it cannot
        /// change for the life of the object.
        /// </summary>
        private readonly bool enableAssetRecognition;
        /// <summary>
        /// Reads every column by name with the DataRow indexer, which throws ArgumentException if
        /// the row's table lacks that column, so each name used here must be present in the table
        /// the row comes from. lastscan and scannow are read before the body runs because the base
        /// constructor takes them as arguments.
        /// </summary>
        public TsysASServersCachedRow(DataRow data) : base(data, Utils.FixDbNullNullableDateTime(data["lastscan"]), Utils.FixDbNull<bool>(data["scannow"]))
        {
            ID = Utils.FixDbNull<string>(data["ID"]);
            // Unlike lastscan, which goes to the base as a nullable DateTime, this value is stored
            // as a plain DateTime, so LastActiveScan can never report the absence of a value.
            LastActiveScan = Utils.FixDbNullDateTime(data["lastactivescan"]);
            activescanning = Utils.FixDbNull<bool>(data["activescanning"]);
            ActiveScanningMinRescanTime = Utils.FixDbNullInt(data["activescanningminrescantime"]);
            ActiveScanningMaxRescanTime = Utils.FixDbNullInt(data["activescanningmaxrescantime"]);
            ActiveScanningInterval = Utils.FixDbNullInt(data["activescanninginterval"]);
            RMADCOMP = Utils.FixDbNull<bool>(data["rmadcomp"]);
            REFRADCOMP = Utils.FixDbNull<bool>(data["refradcomp"]);
            NAADCOMP = Utils.FixDbNull<bool>(data["naadcomp"]);
            NACOMP = Utils.FixDbNull<bool>(data["nacomp"]);
            // Convert.ToInt32 on a decimal rounds to the nearest whole number with halves going to
            // the even neighbour, so 12.5 gives 12 and 13.5 gives 14, and it throws
            // OverflowException outside the int range; the same holds for every decimal column
            // converted this way below.
            NACOMPDAYS = Convert.ToInt32(Utils.FixDbNull<decimal>(data["nacompdays"]));
            RMADUSER = Utils.FixDbNull<bool>(data["rmaduser"]);
            RMDIUSER = Utils.FixDbNull<bool>(data["rmdiuser"]);
            RMDICOMP = Utils.FixDbNull<bool>(data["rmdicomp"]);
            NADICOMP = Utils.FixDbNull<bool>(data["nadicomp"]);
            REFRADUSERS = Utils.FixDbNull<bool>(data["refradusers"]);
            DELHIST = Utils.FixDbNull<bool>(data["delhist"]);
            DELHISTDAYS = Convert.ToInt32(Utils.FixDbNull<decimal>(data["delhistdays"]));
            DELDEPLOYMENTLOGDAYS = Convert.ToInt32(Utils.FixDbNull<decimal>(data["deldeploymentlogdays"]));
            DELCOMP = Utils.FixDbNull<bool>(data["delcomp"]);
            DELCOMPDAYS = Convert.ToInt32(Utils.FixDbNull<decimal>(data["delcompdays"]));
            DELEVENTDAYS = Convert.ToInt32(Utils.FixDbNull<decimal>(data["deleventdays"]));
            DELSYSLOGDAYS = Convert.ToInt32(Utils.FixDbNull<decimal>(data["delsyslogdays"]));
            DELLOGONINFO = Utils.FixDbNullInt(data["dellogoninfo"]);
            DELUptimeDays = Utils.FixDbNullInt(data["deluptimedays"]);
            ScanHistoryDays = Utils.FixDbNullInt(data["scanhistorydays"]);
            DelConfigurationLogDays = Utils.FixDbNullInt(data["delconfigurationlogdays"]);
            DelLoginLogDays = Utils.FixDbNullInt(data["delloginlogdays"]);
            workgroupscanning = Utils.FixDbNull<bool>(data["workgrouopscanning"]);
            MAKEACTIVE = Utils.FixDbNull<bool>(data["makeactive"]);
            renamedComputerDetection = Utils.FixDbNull<bool>(data["renamedcomputerdetection"]);
            // Of the SMTP values read here, MailConfigOK looks only at the server, From address,
            // From display name and port.
            SMTPserver = Utils.FixDbNull<string>(data["SMTPserver"]);
            SMTPport = Convert.ToInt32(Utils.FixDbNull<decimal>(data["SMTPport"]));
            SMTPFROM = Utils.FixDbNull<string>(data["smtpfrom"]);
            SMTPFROMDISPLAY = Utils.FixDbNull<string>(data["smtpfromdisplay"]);
            SMTPusername = Utils.FixDbNull<string>(data["smtpusername"]);
            SMTPpassword = Utils.FixDbNull<string>(data["smtppassword"]);
            SMTPAuthenticate = Utils.FixDbNull<bool>(data["smtpauthenticate"]);
            SMTPUseSSL = Utils.FixDbNull<bool>(data["smtpusessl"]);
            SendAlertreports = Utils.FixDbNull<bool>(data["sendalertreports"]);
            SendEventAlerts = Utils.FixDbNull<bool>(data["sendeventalerts"]);
            EVinfo = Utils.FixDbNull<bool>(data["evinfo"]);
            EVsuccess = Utils.FixDbNull<bool>(data["evsuccess"]);
            EVwarning = Utils.FixDbNull<bool>(data["evwarning"]);
            EVfailure = Utils.FixDbNull<bool>(data["evfailure"]);
            ConcurrentThreads = Convert.ToInt32(Utils.FixDbNull<decimal>(data["concurrentthreads"]));
            IPScanThreads = Convert.ToInt32(Utils.FixDbNull<decimal>(data["ipscanthreads"]));
            MaxDeploymentThreads = Utils.FixDbNullInt(data["maxdeploymentthreads"]);
            Listenport = Convert.ToInt32(Utils.FixDbNull<decimal>(data["listenport"]));
            enableWarrantyScanning = Utils.FixDbNull<bool>(data["enableWarrantyScanning"]);
            EnableProxy = Utils.FixDbNull<bool>(data["enableProxy"]);
            ProxyName = Utils.FixDbNull<string>(data["proxyName"]);
            ProxyPort = Utils.FixDbNullInt(data["proxyPort"]);
            ProxyTimeout = Utils.FixDbNullInt(data["proxyTimeout"]);
            EnableProxyAuth = Utils.FixDbNull<bool>(data["enableProxyAuth"]);
            ProxyLogin = Utils.FixDbNull<string>(data["proxyLogin"]);
            ProxyPassword = Utils.FixDbNull<string>(data["proxyPassword"]);
            // Kept as int? rather than int, so unlike ProxyPort this property can report that no
            // value is set.
            ProxyPasswordEncryptionKeyHash = Utils.FixDbNullNullableInt(data["proxyPasswordEncryptionKeyHash"]);
            ProxyDomain = Utils.FixDbNull<string>(data["proxyDomain"]);
            ClearQueue = Utils.FixDbNull<bool>(data["clearqueue"]);
            DoFallbackScanning = Utils.FixDbNull<bool>(data["dofallbackscanning"]);
            SADDCOMP = Utils.FixDbNull<bool>(data["saddcomp"]);
            SADDUSER = Utils.FixDbNull<bool>(data["saddusers"]);
            MailServer = Utils.FixDbNull<bool>(data["mailserver"]);
            DelPerformanceCounterDays = Utils.FixDbNullInt(data["delperformancecounterdays"]);
            DelSccmDataDays = Utils.FixDbNullInt(data["delsccmdatadays"]);
            DelWindowsClusterLogsDays = Utils.FixDbNullInt(data["delwindowsclusterlogsdays"]);
            DelHyperVLogsDays = Utils.FixDbNullInt(data["delhypervlogsdays"]);
            Is64BitServer = Utils.FixDbNull<bool>(data["is64BitServer"]);
            DELSCCMCOMP = Utils.FixDbNull<bool>(data["delsccmcomp"]);
            ScanLastLogon = Utils.FixDbNull<bool>(data["scanlastlogon"]);
            IsAssetRadarCompatible = Utils.FixDbNull<bool>(data["isassetradarcompatible"]);
            AssetRadarCompatibleLastScanned = Utils.FixDbNull<DateTime?>(data["assetradarcompatiblelastscanned"]);
            CheckAssetRadarCompatibilityNow = Utils.FixDbNull<bool>(data["checkassetradarcompatibilitynow"]);
            InstallAssetRadarDriverNow = Utils.FixDbNull<bool>(data["installassetradardrivernow"]);
            DelAssetRadarComp = Utils.FixDbNull<bool>(data["delassetradarcomp"]);
            DelAssetRadarCompUnknownOnly = Utils.FixDbNull<bool>(data["delassetradarcompunknownonly"]);
            DelAssetRadarDays = Convert.ToInt32(Utils.FixDbNull<int>(data["delassetraderdays"]));
            DelAssetRadarLogDays = Convert.ToInt32(Utils.FixDbNull<int>(data["delassetradarlogdays"]));
            NonActiveAssetRadarComp = Utils.FixDbNull<bool>(data["nonactiveassetradarcomp"]);
            NonActiveAssetRadarCompDays = Convert.ToInt32(Utils.FixDbNull<int>(data["nonactiveassetradarcompdays"]));
            NonActiveAssetRadarCompUnknownOnly = Utils.FixDbNull<bool>(data["nonactiveassetradarcompunknownonly"]);
            NonActiveAssetRadarCompUnknownOnlyDays = Convert.ToInt32(Utils.FixDbNull<int>(data["nonactiveassetradarcompunknownonlydays"]));
            DelAssetRadarCompUnknownOnlyDays = Convert.ToInt32(Utils.FixDbNull<int>(data["delassetradarcompunknownonlydays"]));
            IsAssetRadarEnabled = Convert.ToInt32(Utils.FixDbNullInt(data["isassetradarenabled"]));
            CloudId = Utils.FixDbNull<string>(data["cloudId"]);
            enableAssetRecognition = Utils.FixDbNull<bool>(data["enableAssetRecognition"]);
            IsAutoUpdateFetcher = Utils.FixDbNull<bool>(data["isAutoUpdateFetcher"]);
            // A plain enum cast does not check the number, so an int matching no named
            // AutoUpdateType member still produces a value and no exception is raised here.
            AutoUpdateType = (AutoUpdateType)Utils.FixDbNull<int>(data["autoUpdateType"]);
            IsAutoUpdateTriggeredByUser = Utils.FixDbNull<bool>(data["isAutoUpdateTriggeredByUser"]);
        }
        public string ID { get; private set; }
        public DateTime LastActiveScan { get; private set; }
        public bool activescanning { get; private set; }
        public int ActiveScanningMinRescanTime { get; private set; }
        public int ActiveScanningMaxRescanTime { get; private set; }
        public int ActiveScanningInterval { get; private set; }
        public bool RMADCOMP { get; private set; }
        public bool REFRADCOMP { get; private set; }
        public bool NAADCOMP { get; private set; }
        public bool NACOMP { get; private set; }
        public int NACOMPDAYS { get; private set; }
        public bool RMADUSER { get; private set; }
        public bool RMDIUSER { get; private set; }
        public bool RMDICOMP { get; private set; }
        public bool NADICOMP { get; private set; }
        public bool REFRADUSERS { get; private set; }
        public bool DELHIST { get; private set; }
        public int DELHISTDAYS { get; private set; }
        public int DELDEPLOYMENTLOGDAYS { get; private set; }
        public bool DELCOMP { get; private set; }
        public int DELCOMPDAYS { get; private set; }
        public int DELEVENTDAYS { get; private set; }
        public int DELSYSLOGDAYS { get; private set; }
        public int DELLOGONINFO { get; private set; }
        public int DELUptimeDays { get; private set; }
        public int ScanHistoryDays { get; private set; }
        public int DelConfigurationLogDays { get; private set; }
        public int DelLoginLogDays { get; private set; }
        public int DelPerformanceCounterDays { get; private set; }
        public int DelWindowsClusterLogsDays { get; private set; }
        public int DelHyperVLogsDays { get; private set; }
        public int DelSccmDataDays { get; private set; }
        public bool DELSCCMCOMP { get; private set; }
        public bool workgroupscanning { get; private set; }
        public bool MAKEACTIVE { get; private set; }
        public bool renamedComputerDetection { get; private set; }
        public bool ClearQueue { get; private set; }
        public bool DoFallbackScanning { get; private set; }
        public bool SADDCOMP { get; private set; }
        public bool SADDUSER { get; private set; }
        public bool ScanLastLogon { get; private set; }
        public bool IsAssetRadarCompatible { get; private set; }
        public DateTime? AssetRadarCompatibleLastScanned { get; private set; }
        public bool CheckAssetRadarCompatibilityNow { get; private set; }
        public bool InstallAssetRadarDriverNow { get; private set; }
        public int IsAssetRadarEnabled { get; private set; }
        public bool NonActiveAssetRadarComp { get; private set; }
        public int NonActiveAssetRadarCompDays { get; private set; }
        public bool NonActiveAssetRadarCompUnknownOnly { get; private set; }
        public int NonActiveAssetRadarCompUnknownOnlyDays { get; private set; }
        public bool DelAssetRadarComp { get; private set; }
        public int DelAssetRadarDays { get; private set; }
        public bool DelAssetRadarCompUnknownOnly { get; private set; }
        public int DelAssetRadarCompUnknownOnlyDays { get; private set; }
        public int DelAssetRadarLogDays { get; private set; }
        public string SMTPserver { get; private set; }
        public int SMTPport { get; private set; }
        public string SMTPFROM { get; private set; }
        public string SMTPFROMDISPLAY { get; private set; }
        public string SMTPusername { get; private set; }
        public string SMTPpassword { get; private set; }
        public bool SMTPAuthenticate { get; private set; }
        public bool SMTPUseSSL { get; private set; }
        public bool SendAlertreports { get; private set; }
        public bool SendEventAlerts { get; private set; }
        public bool MailServer { get; private set; }
        public bool EVinfo { get; private set; }
        public bool EVsuccess { get; private set; }
        public bool EVwarning { get; private set; }
        public bool EVfailure { get; private set; }
        public int ConcurrentThreads { get; private set; }
        public int IPScanThreads { get; private set; }
        public int MaxDeploymentThreads { get; private set; }
        public int Listenport { get; private set; }
        /// <summary>
        /// This property and the three auto-update properties at the end have public setters, so
        /// unlike the others they can be changed after the row is loaded and may no longer match
        /// the database row.
        /// </summary>
        public bool Is64BitServer { get; set; }
        public bool enableWarrantyScanning { get; private set; }
        public bool EnableProxy { get; private set; }
        public string ProxyName { get; private set; }
        public int ProxyPort { get; private set; }
        public int ProxyTimeout { get; private set; }
        public bool EnableProxyAuth { get; private set; }
        public string ProxyLogin { get; private set; }
        public string ProxyPassword { get; private set; }
        public int? ProxyPasswordEncryptionKeyHash { get; private set; }
        public string ProxyDomain { get; private set; }
        public string CloudId { get; private set; }
        /// <summary>
        /// Exposes the readonly field, so there is no setter of any kind, not even a private one.
        /// </summary>
        public bool EnableAssetRecognition { get { return enableAssetRecognition; } }
        public bool IsAutoUpdateFetcher { get; set; }
        public AutoUpdateType AutoUpdateType { get; set; }
        public bool IsAutoUpdateTriggeredByUser { get; set; }
        /// <summary>
        /// Checks server, From address, From display name and port in that order, logs the first
        /// one missing at Info level and returns false at once, so each call logs at most one
        /// reason. Blank or whitespace-only strings count as missing. Example: server and From set
        /// but display name "  " returns false with the display message, and the port is never
        /// looked at. Username, password, authentication and SSL settings are not examined.
        /// </summary>
        public bool MailConfigOK()
        {
            // checks whether everything is configured to send mail
            if (String.IsNullOrWhiteSpace(SMTPserver))
            {
                // no SMTP server specified
                Logging.Info("MailConfigOK: failed - no smpt server specified");
                return false;
            }
            if (String.IsNullOrWhiteSpace(SMTPFROM))
            {
                // no From specified
                Logging.Info("MailConfigOK: failed - no From specified");
                return false;
            }
            if (String.IsNullOrWhiteSpace(SMTPFROMDISPLAY))
            {
                // no From (display) specified
                Logging.Info("MailConfigOK: failed - no From (display) specified");
                return false;
            }
            // Zero is the only port value rejected; any other number, including a negative one,
            // passes this check.
            if (SMTPport == 0)
            {
                // No SMTP port specified
                Logging.Info("MailConfigOK: failed - no port specified");
                return false;
            }
            // Reached only when all four checks above have passed.
            return true;
        }
        /// <summary>
        /// These four overrides supply the prefix and suffix strings that CachedSchedule asks for;
        /// the enabled and schedule names share the prefix autoscanning and differ only in suffix,
        /// enabled versus time.
        /// </summary>
        protected override string EnabledColumnNamePrefix
        {
            get { return "autoscanning"; }
        }
        protected override string EnabledColumnNameSuffix
        {
            get { return "enabled"; }
        }
        protected override string ScheduleColumnNamePrefix
        {
            get { return "autoscanning"; }
        }

        protected override string ScheduleColumnNameSuffix
        {
            get { return "time"; }
        }
        #region Explicit ITsysASServersCachedRow Implementation
        /// <summary>
        /// Members in this region are reachable only through an ITsysASServersCachedRow reference;
        /// each forwards to the inherited member of the same name, so the interface reports
        /// whatever state CachedSchedule holds.
        /// </summary>
        DateTime? ITsysASServersCachedRow.LastScan
        {
            get { return LastScan; }
        }

        bool ITsysASServersCachedRow.ScanNow
        {
            get { return ScanNow; }
        }
        /// <summary>
        /// Passes the day straight to the inherited GetSchedule; the TimeSpan? result may be null,
        /// which callers going through the interface must handle.
        /// </summary>
        TimeSpan? ITsysASServersCachedRow.GetSchedule(DayOfWeek day)
        {
            return GetSchedule(day);
        }
        /// <summary>
        /// The caller supplies the time to test, so the answer depends on that value rather than on
        /// any clock read here.
        /// </summary>
        bool ITsysASServersCachedRow.IsScheduledNow(DateTime now)
        {
            return IsScheduledNow(now);
        }

        #endregion
    }
}
