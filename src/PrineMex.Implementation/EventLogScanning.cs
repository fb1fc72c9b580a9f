/*
 * Collects Windows event logs: due schedule rows queue either a single computer or every enabled
 * computer found under an LDAP path, and for each scanned asset the code queries Win32_NTLogEvent
 * over WMI for events newer than the last one stored. Time stamps move between the asset's local
 * clock and DMTF text using a bias read from its CurrentTimeZone; the bias is subtracted when the
 * query is built and added back when results are parsed. Each kept event becomes a tblntlog row
 * whose log file, user, source and message are stored as ids from lookup tables, cached on
 * _scanConfig under one lock per cache. Ignore rules drop events before they are stored, and
 * stored events can be matched against alert definitions and queued as alerts. LsEventLog calls
 * GetBias first so that both time conversions see the asset's current bias.
 */
using System;
using Ralvorix.Scanning.Extensions;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Hashing;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;
using PrineMex.Domain;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.DirectoryServices.Protocols;
using System.Management;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.Interfaces;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex
{
    /// <summary>
    /// Implements IEventLogScanning; holds no per-scan state of its own, so everything shared
    /// between calls lives on the injected _scanConfig and on the Asset passed in.
    /// </summary>
    public sealed class EventLogScanning : IEventLogScanning
    {
        /// <summary>
        /// Carries one event's text fields from GetEventLog to CheckAlertEvent, where each filter
        /// compares against one of these fields.
        /// </summary>
        public class EvAlert
        {
            public DateTime Timegenerated;

            /// <summary>
            /// Fields start as empty strings, so an event that lacks a property still compares as
            /// empty text rather than null in CheckOperator.
            /// </summary>
            public string Eventcode = string.Empty;

            public string Eventtype = string.Empty;

            public string Logfile = string.Empty;

            public string Sourcename = string.Empty;

            public string User = string.Empty;

            public string Message = string.Empty;
        }

        /// <summary>
        /// Key under which this scan's last-scan time is kept in Asset.SectionLastScannedTimes; its
        /// presence decides whether LsEventLog resumes from stored history or looks back one day.
        /// </summary>
        private const int EventLogSectionKey = 64;
        /// <summary>
        /// Numeric event types written into the eventtype column when a textual Type property is
        /// mapped; they follow the Win32_NTLogEvent EventType numbering, where 3 and 4 are
        /// information and success audit.
        /// </summary>
        private const int EventTypeError = 1;
        private const int EventTypeWarning = 2;
        private const int EventTypeFailureAudit = 5;

        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IActiveDirectory _activeDirectory;
        private readonly IScanningBase _scanningBase;
        private readonly IScanProgressManager _scanProgressManager;
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException before any
        /// field is set.
        /// </summary>
        public EventLogScanning(IScanConfig scanConfig, IDB db, IActiveDirectory activeDirectory, IScanningBase scanningCore, IScanProgressManager scanProgressManager, IDateTimeService dateTimeService)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
            _scanningBase = scanningCore ?? throw new ArgumentNullException(nameof(scanningCore));
            _scanProgressManager = scanProgressManager ?? throw new ArgumentNullException(nameof(scanProgressManager));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Walks the cached log schedule once and queues every due target for scanning, then stamps
        /// each processed schedule row so it is not picked again until its interval passes.
        /// </summary>
        public void EventLogSchedule()
        {
            // Fixes the thread culture so that dates and numbers built as text further on do not
            // depend on the machine's regional settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            new ThreadExceptionHandler();
            // Declared outside the loop so the catch blocks can attach the asset being built to
            // the log entry; it is reset to null right after queueing, so it is non-null there
            // only if the failure happened while that asset was being built.
            Asset asset = null;
            using IDbConnection sqlcon = _db.NewDbConnection(_scanConfig.ConnectionString);
            try
            {
                // Without a license nothing is scanned; LogOnce keeps this message from being
                // repeated on every schedule pass.
                if (!_scanConfig.LicenseCache.HasLicense)
                {
                    Logging.LogOnce(LogSection.EventlogSchedule, LogLevel.Debug, "Event log scanning: no license, no event log is scanned");
                    return;
                }
                Logging.LogSection(LogSection.EventlogSchedule, LogLevel.Informational, "Starting eventlog scan");
                foreach (TsysLogScheduleCachedRow item in _scanConfig.TsysLogSchedule.GetData())
                {
                    // Each schedule row has its own try, so one failing target is logged and the
                    // remaining rows are still processed.
                    try
                    {
                        string error = string.Empty;
                        // A row is due when ScanNow is set, when it has never been scanned, or
                        // when LastScanned plus Interval has been reached. Example: last scanned
                        // at 08:00 with a 6-hour interval gives 14:00, so at 13:59 the row is
                        // skipped and at 14:00 it runs.
                        if (!item.ScanNow)
                        {
                            DateTime? lastScanned = item.LastScanned;
                            if (lastScanned != null)
                            {
                                lastScanned += item.Interval;
                                // Compared against the database clock, not the local one, because
                                // LastScanned is written from the same database clock further on.
                                if (lastScanned > _dateTimeService.GetDatabaseDateTime())
                                {
                                    continue;
                                }
                            }
                        }
                        Logging.LogSection(LogSection.EventlogSchedule, LogLevel.Informational, "Scanning " + item.ScanTarget + " in domain " + item.NetbiosDomain + ", type:" + item.ScanType.ToString() + ", last scan: " + item.LastScanned?.ToString() + ", insterval: " + item.Interval.ToString() + ", scan now: " + item.ScanNow.ToString());
                        // Type 1 treats ScanTarget as one computer name; type 2 treats it as an
                        // LDAP path whose enabled computers are all queued.
                        if (item.ScanType == 1)
                        {
                            asset = new Asset();
                            // The name is cut to 15 characters, the NetBIOS name limit, so
                            // "ACCOUNTING-SERVER01" is queued as "ACCOUNTING-SERV".
                            asset.AssetName = MyStrings.Left(item.ScanTarget, 15);
                            asset.Domain = item.NetbiosDomain;
                            // AssetUnique joins domain, name and site id with backslashes; the
                            // same pattern is used for assets found through LDAP.
                            asset.AssetUnique = asset.Domain + "\\" + asset.AssetName + "\\" + _scanConfig.SiteId;
                            asset.LoggedOn = _dateTimeService.GetDatabaseDateTime();
                            asset.ScanMethod = ScanMethod.ScheduleEvent;
                            asset.ScanMethodDescription = asset.Domain + "\\" + asset.AssetName;
                            // An empty target gives an empty name, and such an asset is never
                            // queued.
                            if (asset.AssetName != string.Empty)
                            {
                                _scanProgressManager.AddComputerToQueue(asset);
                            }
                            asset = null;
                        }
                        else if (item.ScanType == 2)
                        {
                            EnqueueEventLogAdsiPath(item.ScanTarget, item.NetbiosDomain, ref error);
                        }
                        // Runs for every processed row whatever its type: it records the time,
                        // clears ScanNow so a manual request fires only once, and stores any error
                        // text cut to 250 characters.
                        _db.ExecuteNonQuery(sqlcon, "UPDATE tsyslogschedule SET LastScanned = @LastScanned, ScanNow = 0, ErrorText = @ErrorText where ScheduleID = @ScheduleId", _db.NewDBParameter("@LastScanned", _dateTimeService.GetDatabaseDateTime()), _db.NewDBParameter("@ScheduleId", item.ID), _db.NewDBParameter("@ErrorText", MyStrings.Left(error, 250)));
                        // Stamps the global update table with the database's current date
                        // expression after every processed row.
                        _db.ExecuteNonQuery(sqlcon, "UPDATE tsysupdate SET LogSchedule=" + _scanConfig.SqlRepository.GetCurrentDateSql);
                    }
                    catch (Exception ex)
                    {
                        if (asset == null)
                        {
                            Logging.Info(ex, "Error updating tsyslogschedule during event log schedule");
                        }
                        else
                        {
                            Logging.Info(asset, ex, "Error updating tsyslogschedule during event log schedule");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only for failures outside the per-row try, such as opening the
                // connection or reading the schedule cache.
                if (asset == null)
                {
                    Logging.Info(ex);
                }
                else
                {
                    Logging.Info(asset, ex, "Error during event log schedule");
                }
            }
            finally
            {
                // Closes the connection even after an early return or an exception; the using
                // declaration then disposes it when the method ends.
                _db.CloseConn(sqlcon);
            }
        }
        /// <summary>
        /// Looks up every enabled computer under an LDAP path and queues each as an asset that
        /// carries the domain's AD credentials. Problems are reported through the error reference,
        /// which EventLogSchedule stores on the schedule row.
        /// </summary>
        public void EnqueueEventLogAdsiPath(string AdsiPath, string domainNetbiosname, ref string error)
        {
            // Only the common name and DNS host name are read from each computer object.
            string[] attributes = new string[2] { "cn", "DNShostname" };
            global::PrineMex.BL.ActiveDirectory.Domain domain = new global::PrineMex.BL.ActiveDirectory.Domain();
            Asset asset = null;
            // Filled in by the LDAP connection with the credentials it attempted, so
            // LdapScanConclusion can report on them when nothing is found.
            List<ICredential> triedCredentials = new List<ICredential>();
            NetworkCredential nc = new NetworkCredential();
            try
            {
                TsysDomainControllersCachedRow domainController = _scanConfig.TsysDomainControllers.GetData(domainNetbiosname.Trim());
                // A cached domain controller for the NetBIOS domain is preferred as the DNS host
                // to connect to; otherwise the DNS domain is derived from the LDAP path itself.
                domain.DnsName = ((domainController != null) ? domainController.DomainControllerDns : StringHelpers.GetDnsDomainFromAdsiPath(AdsiPath).Trim());
                string dnsDomainFromAdsiPath = StringHelpers.GetDnsDomainFromAdsiPath(AdsiPath);
                domain.NetbiosName = domainNetbiosname.Trim();
                // The search base is always built from the path, lowercased, even when a cached
                // domain controller supplies the host to connect to.
                domain.ADSIName = StringHelpers.ConvertDnsToAdsi(dnsDomainFromAdsiPath.Trim()).ToLower();
                // Only credentials of the AD family for this domain are offered to the connection
                // and later attached to each queued asset.
                List<ICredential> credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain.NetbiosName).Get(CredentialFamily.Ad);
                string fqdn = string.Empty;
                // Connection setup reports problems through the error, credential and FQDN
                // references instead of throwing, and the search below uses its Connection.
                LsLdapConnection lsLdapConnection = new LsLdapConnection(domain, domain.NetbiosName, domain.DnsName, credentials, triedCredentials, _scanConfig, LogSection.EventlogSchedule, ScanningErrorType.ScanTargetCommunicationFailure, ref error, ref nc, ref fqdn, false, AuthType.Anonymous);
                List<SearchResultEntry> searchResults;
                try
                {
                    // Marks the first AD credential of the domain as the one to use before the
                    // search runs.
                    _scanConfig.CredentialManager.SetCorrectCredentialForDomain(domain.NetbiosName, CredentialFamily.Ad, credentials[0].ID);
                    // The filter matches computer objects whose userAccountControl does not have
                    // bit 2 set, using the LDAP bitwise AND matching rule; that bit marks a
                    // disabled account, so disabled computers are left out.
                    searchResults = _activeDirectory.PerformPagedSearch(lsLdapConnection.Connection, AdsiPath, "(&(objectCategory=computer)(!userAccountControl:1.2.840.113556.1.4.803:=2))", attributes, domain.ADSIName, checkDomain: true);
                }
                finally
                {
                    // The LDAP connection is released as soon as the search ends, before any
                    // results are processed, even if the search threw.
                    if (lsLdapConnection != null)
                    {
                        ((IDisposable)lsLdapConnection).Dispose();
                    }
                }
                // A null or empty result list falls through to LdapScanConclusion; any result at
                // all returns once each entry has been handled.
                if (searchResults?.Count > 0)
                {
                    foreach (SearchResultEntry entry in searchResults)
                    {
                        // Each entry has its own try, so a malformed entry is logged and the rest
                        // are still queued.
                        try
                        {
                            string defaultFqdn;
                            // A computer without a DNS host name attribute throws on the index,
                            // and the asset is then queued with an empty FQDN instead of being
                            // skipped.
                            try
                            {
                                defaultFqdn = MyStrings.LCase(entry.Attributes["DNShostname"][0].ToString());
                            }
                            catch
                            {
                                defaultFqdn = string.Empty;
                            }
                            asset = new Asset();
                            asset.AssetName = MyStrings.Left(entry.Attributes["cn"][0].ToString(), 15);
                            asset.Domain = domainNetbiosname;
                            asset.AssetUnique = asset.Domain + "\\" + asset.AssetName + "\\" + _scanConfig.SiteId;
                            asset.LoggedOn = _dateTimeService.GetDatabaseDateTime();
                            asset.FQDN = defaultFqdn;
                            // Clears whatever credentials the new asset starts with so that it
                            // carries exactly the domain's AD credentials.
                            asset.Credentials.ClearAll();
                            asset.Credentials.Add(credentials);
                            asset.ScanMethod = ScanMethod.ScheduleEvent;
                            asset.ScanMethodDescription = AdsiPath;
                            // The OU is the distinguished name after its first comma. Example:
                            // "CN=PC01,OU=Sales,DC=corp,DC=local" gives IndexOf 7, so commaIndex
                            // is 8 and OU is "OU=Sales,DC=corp,DC=local". A name with no comma
                            // gives -1 + 1 = 0, and OU is left unset.
                            int commaIndex = entry.DistinguishedName.IndexOf(",", StringComparison.Ordinal) + 1;
                            if (commaIndex != 0)
                            {
                                asset.OU = entry.DistinguishedName.Substring(commaIndex);
                            }
                            if (asset.AssetName != string.Empty)
                            {
                                _scanProgressManager.AddComputerToQueue(asset);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Info(ex.Message + "\r\n" + ex.StackTrace);
                        }
                        if (asset != null)
                        {
                            asset = null;
                        }
                    }
                    return;
                }
                // Records the outcome of the attempted credentials into error when the search
                // found no computers.
                AdMethods.LdapScanConclusion(domain, triedCredentials, ScanningErrorType.ScanTargetCommunicationFailure, _scanConfig, ref error);
            }
            catch (Exception ex)
            {
                string adsiPath = string.Empty;
                adsiPath += domain.DnsName;
                // IndexOf + 1 is 0 only when the phrase is absent, so the stack trace is logged
                // for every failure except those whose message contains "is not operational",
                // which get the message alone.
                if (unchecked((ex.Message?.ToLower()).IndexOf("is not operational", StringComparison.OrdinalIgnoreCase)) + 1 == 0)
                {
                    Logging.Info("Error during enqueue event log adsi path " + adsiPath + " " + ex.Message + "\r\n" + ex.StackTrace);
                }
                else
                {
                    Logging.Info("Error during enqueue event log adsi path " + adsiPath + " " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Parses the leading "yyyyMMddHHmmss" part of a DMTF time string from WMI. For Vista or
        /// later it adds the bias in minutes, reversing the shift that EventlogToDmtfDateTime
        /// applies.
        /// </summary>
        public DateTime EventLogToDateTime(string s, bool vistaOrLater, string bias)
        {
            int year = 0;
            int month = 0;
            int day = 0;
            int hours = 0;
            int minutes = 0;
            int seconds = 0;
            // Wildcard characters in DMTF text become zeros, so a field sent as asterisks parses
            // as 0.
            s = s.Replace('*', '0');
            try
            {
                // Fields are read at fixed offsets: year at 0..3, month 4..5, day 6..7, hours
                // 8..9, minutes 10..11 and seconds 12..13; anything after the seconds, such as
                // fractions and offset, is ignored.
                year = int.Parse(MyStrings.Left(s, 4));
                month = int.Parse(s.Substring(4, 2));
                day = int.Parse(s.Substring(6, 2));
                hours = int.Parse(s.Substring(8, 2));
                minutes = int.Parse(s.Substring(10, 2));
                seconds = int.Parse(s.Substring(12, 2));
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, "Error converting event log to datetime");
            }
            var myDtm = new DateTime(year, month, day, hours, minutes, seconds);
            if (vistaOrLater)
            {
                // A bias of "+60" is parsed to 60, so a value read as 14:30 becomes 15:30; a blank
                // bias adds nothing. The result is turned into text and parsed back into a
                // DateTime.
                myDtm = DateTime.Parse(Convert.ToString(myDtm.AddMinutes(string.IsNullOrWhiteSpace(bias) ? 0 : int.Parse(bias))));
            }
            return myDtm;
        }
        /// <summary>
        /// Builds the DMTF text used in the WQL TimeGenerated comparison, returning an empty string
        /// for DateTime.MinValue.
        /// </summary>
        public static string EventlogToDmtfDateTime(DateTime dtmDate, bool vistaOrLater, string strbias)
        {
            if (dtmDate == DateTime.MinValue)
            {
                return string.Empty;
            }
            string result = string.Empty;
            try
            {
                // For Vista or later the bias is taken off the time and the suffix becomes "-000".
                // Example: bias "+60" and 15:30 give "...143000.999999-000". Earlier systems keep
                // the local time and append the bias itself, as in "...153000.999999+60".
                if (vistaOrLater && int.TryParse(strbias, out var newvalue))
                {
                    dtmDate = dtmDate.AddMinutes(-newvalue);
                }
                result = string.Format("{0:yyyyMMddHHmmss}.999999{1}", dtmDate, vistaOrLater ? "-000" : strbias);
            }
            catch (Exception ex)
            {
                Logging.DBG(ex, "Error converting eventlog to dmtf datetime");
            }
            return result;
        }
        /// <summary>
        /// Builds the WQL query for one asset's new events and hands it to GetEventLog. Events are
        /// fetched only after the last stored event, or from one day back on the first scan.
        /// </summary>
        public void LsEventLog(Asset myAsset, string section, IDbConnection sqlcon)
        {
            // Runs before anything else so that myAsset.Bias is current for both the query time
            // and the parsing of results.
            GetBias(myAsset);
            // Schedule-driven assets are scanned whatever OkToScan reports for the section; other
            // assets only when it allows them.
            if (myAsset.ScanMethod != ScanMethod.ScheduleEvent && !myAsset.OkToScan(section))
            {
                return;
            }
            if (myAsset.IsWin2000)
            {
                return;
            }
            // Type 0 is always excluded; warning, information, success audit and failure audit are
            // each added to the exclusion list when this server's settings turn them off, while
            // errors (type 1) are always kept.
            string where = " eventtype <> 0";
            if (!(_scanConfig.TsysAsServersCache.ThisServer.EVwarning))
            {
                where += " and eventtype <> 2";
            }
            if (!(_scanConfig.TsysAsServersCache.ThisServer.EVinfo))
            {
                where += " and eventtype <> 3";
            }
            if (!(_scanConfig.TsysAsServersCache.ThisServer.EVsuccess))
            {
                where += " and eventtype <> 4";
            }
            if (!(_scanConfig.TsysAsServersCache.ThisServer.EVfailure))
            {
                where += " and eventtype <> 5";
            }
            where += " ";
            DateTime? lastScanned;
            string bias;
            // With a stored history the start time is the last event time saved by
            // SetLastScannedEvent, falling back to the section's last scan time when none was
            // saved.
            if (myAsset.SectionLastScannedTimes.ContainsKey(EventLogSectionKey))
            {
                DateTime? lastEvent = _scanConfig.GetLastScannedEvent(int.Parse(myAsset.AssetID), sqlcon, _db);
                lastScanned = ((!lastEvent.HasValue) ? myAsset.SectionLastScannedTimes[EventLogSectionKey].LastScan : lastEvent);
                bias = myAsset.Bias;
            }
            else
            {
                // First scan of this section: only the last day is requested, measured from the
                // database clock.
                lastScanned = _dateTimeService.GetDatabaseDateTime().AddDays(-1.0);
                bias = myAsset.Bias;
            }
            // The where text begins and ends with a space, so it joins cleanly, giving for example
            // "where eventtype <> 0 and eventtype <> 2 and TimeGenerated > '...'".
            GetEventLog("select Eventcode,Eventtype,Logfile,Message,Sourcename,TimeGenerated,user from Win32_NTLogEvent where" + where + "and TimeGenerated > '" + EventlogToDmtfDateTime(lastScanned.Value, myAsset.IsVistaOrLater, bias) + "'", myAsset, section, sqlcon);
        }

        /// <summary>
        /// Reads the asset's UTC offset in minutes from Win32_OperatingSystem.CurrentTimeZone and
        /// stores it as text in myAsset.Bias.
        /// </summary>
        public void GetBias(Asset myAsset)
        {
            ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("Select CurrentTimeZone From Win32_OperatingSystem");
            try
            {
                // A forward-only, immediately returning enumeration is enough because only the
                // first object is read.
                managementObjectSearcher.Options.ReturnImmediately = true;
                managementObjectSearcher.Options.Rewindable = false;
                // Allows up to 15 minutes for the remote WMI query before it times out.
                managementObjectSearcher.Options.Timeout = new TimeSpan(0, 15, 0);
                managementObjectSearcher.Scope = myAsset.OmsWMI;
                foreach (ManagementBaseObject baseObject in managementObjectSearcher.Get())
                {
                    using (ManagementObject managementObject = (ManagementObject)baseObject)
                    {
                        // A positive offset gets an explicit "+" (60 becomes "+60"), a negative
                        // one keeps its own sign ("-300"), zero stays "0" and an empty value
                        // becomes "0"; that text is used as is as the pre-Vista DMTF suffix.
                        if (managementObject["CurrentTimeZone"].ToString() != string.Empty)
                        {
                            if (System.Convert.ToInt32(managementObject["CurrentTimeZone"]) > 0)
                            {
                                myAsset.Bias = "+" + managementObject["CurrentTimeZone"].ToString();
                            }
                            else
                            {
                                myAsset.Bias = managementObject["CurrentTimeZone"].ToString();
                            }
                        }
                        else
                        {
                            myAsset.Bias = "0";
                        }
                        // Only the first returned object is used.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure Bias keeps whatever value it had before, so the later conversions use
                // that older value.
                Logging.Info(ex, "Bias " + myAsset.AssetUnique);
            }
            finally
            {
                ((IDisposable)managementObjectSearcher).Dispose();
            }
        }
        /// <summary>
        /// Runs the event query on the asset's WMI scope, turns each result into a tblntlog row
        /// with lookup ids, raises alerts when enabled, then saves the rows and the newest event
        /// time. The section's last scan time is updated even when the scan fails.
        /// </summary>
        public void GetEventLog(string Querystr, Asset myAsset, string section, IDbConnection sqlcon)
        {
            var RstEvents = new DataTable();
            DbDataAdapter adapter = _db.NewDbDataAdapter();
            DataRow myrow;
            // Captured before the query runs, so the recorded last scan time is the moment the
            // scan began.
            DateTime newScan = _dateTimeService.GetDatabaseDateTime();
            // Tracks the newest TimeGenerated seen; it stays null when no event carries a usable
            // time, and then the stored resume point is left as it was.
            DateTime? lastEvent = null;
            var sha1Hasher = new Sha1Hasher();
            int nCount = 0;
            // These values are declared once for the whole scan and overwritten by each event's
            // properties in turn.
            string msg = string.Empty;
            int logfileid = 0;
            string logfile = string.Empty;
            string sourcename = string.Empty;
            int loguserid = 0;
            string loguser = string.Empty;
            int sourcenameid = 0;
            int messageid = 0;
            string messageAsHash = string.Empty;
            try
            {
                // Loads tblntlog into RstEvents through the adapter so that new rows can be added
                // and written back with TableUpdater.
                TableRetriever.RetrieveTable("tblntlog", "tblntlog", ref adapter, ref RstEvents, sqlcon, false);
                nCount = 0;
                try
                {
                    using var moc = new ManagementObjectSearcher(Querystr);
                    moc.Options.ReturnImmediately = true;
                    moc.Options.Rewindable = false;
                    // The event query may run for up to 30 minutes before it times out.
                    moc.Options.Timeout = new TimeSpan(0, 30, 0);
                    moc.Scope = myAsset.OmsWMI;
                    foreach (ManagementObject mo in moc.Get())
                    {
                        try
                        {
                            // The counter is increased before the ignore check, so ignored events
                            // also count. At most 1000 events are handled per scan; the 1001st
                            // ends the loop, and the next scan resumes after the newest stored
                            // event.
                            nCount++;
                            if (nCount > 1000)
                                break;
                            var logrow = new EvAlert();
                            // The row is created before the ignore check, but an ignored event's
                            // row is never added to the table.
                            myrow = RstEvents.NewRow();
                            myrow["AssetID"] = myAsset.AssetID;
                            if (IgnoreEvent(mo))
                            {
                                continue;
                            }
                            // Properties are matched by lowercased name: text fields go to the
                            // alert record and the lookup step, and any other property is copied
                            // into the row column of the same name.
                            foreach (PropertyData prop in mo.Properties)
                            {
                                switch (prop.Name.ToLower())
                                {
                                    case "timegenerated":
                                        {
                                            try
                                            {
                                                if (mo[prop.Name] != null)
                                                {
                                                    // Converted with the asset's bias so stored times
                                                    // line up with the local time used in the next
                                                    // query, and the newest one is kept as the resume
                                                    // point.
                                                    var curEvent = EventLogToDateTime(mo[prop.Name].ToString(), myAsset.IsVistaOrLater, myAsset.Bias);
                                                    myrow[prop.Name] = curEvent;
                                                    if (!lastEvent.HasValue || curEvent > lastEvent)
                                                    {
                                                        lastEvent = curEvent;
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Logging.DBG(ex, "Error setting last event during get event log");
                                            }

                                            break;
                                        }

                                    case "message":
                                        {
                                            try
                                            {
                                                // Message text is trimmed and cut to 3900 characters
                                                // before it is hashed and stored.
                                                msg = mo[prop.Name] != null ? MyStrings.Left(mo[prop.Name].ToString().Trim(), 3900) : string.Empty;
                                            }
                                            catch (Exception)
                                            {
                                                msg = string.Empty;
                                            }

                                            logrow.Message = msg;
                                            break;
                                        }

                                    case "sourcename":
                                        {
                                            try
                                            {
                                                sourcename = mo[prop.Name] != null ? mo[prop.Name].ToString().Trim() : string.Empty;
                                            }
                                            catch
                                            {
                                                sourcename = string.Empty;
                                            }

                                            logrow.Sourcename = sourcename;
                                            break;
                                        }

                                    case "user":
                                        {
                                            try
                                            {
                                                loguser = mo[prop.Name] != null ? mo[prop.Name].ToString().Trim() : string.Empty;
                                            }
                                            catch
                                            {
                                                loguser = string.Empty;
                                            }

                                            logrow.User = loguser;
                                            break;
                                        }

                                    case "logfile":
                                        {
                                            try
                                            {
                                                logfile = mo[prop.Name] != null ? mo[prop.Name].ToString().Trim() : string.Empty;
                                            }
                                            catch
                                            {
                                                logfile = string.Empty;
                                            }

                                            logrow.Logfile = logfile;
                                            break;
                                        }

                                    case "type":
                                        {
                                            // Maps textual event types to the numeric codes:
                                            // "error" gives 1, "warning" 2 and "security audit
                                            // failure" 5; any other text leaves eventtype as
                                            // already set on the row.
                                            switch (MyStrings.LCase(mo[prop.Name].ToString().Trim()))
                                            {
                                                case "error":
                                                    {
                                                        myrow["eventtype"] = EventTypeError;
                                                        break;
                                                    }

                                                case "warning":
                                                    {
                                                        myrow["eventtype"] = EventTypeWarning;
                                                        break;
                                                    }

                                                case "security audit failure":
                                                    {
                                                        myrow["eventtype"] = EventTypeFailureAudit;
                                                        break;
                                                    }
                                            }

                                            logrow.Eventtype = myrow["eventtype"].ToString();
                                            break;
                                        }

                                    default:
                                        {
                                            // Strip spaces from text
                                            try
                                            {
                                                // Strings are trimmed before being stored; other
                                                // values, such as the numeric event code and type,
                                                // are copied as they are.
                                                if (mo[prop.Name] is string)
                                                {
                                                    try
                                                    {
                                                        myrow[prop.Name] = mo[prop.Name].ToString().Trim();
                                                    }
                                                    catch
                                                    {
                                                        myrow[prop.Name] = mo[prop.Name];
                                                    }
                                                }
                                                else
                                                    myrow[prop.Name] = mo[prop.Name];
                                            }
                                            catch (Exception ex)
                                            {
                                                Logging.DBG(ex, "Error setting myrow field during get event log");
                                            }

                                            break;
                                        }
                                }
                            }

                            // Logfile
                            lock (_scanConfig.LockNTLogFileTable)
                            {
                                // When the cache yields no id, the parse gives 0; GetUniqueKey
                                // then selects or inserts the log file and the id is cached under
                                // its lowercased name. The lock keeps parallel scans from adding
                                // the same key twice.
                                int.TryParse(Convert.ToString(_scanConfig.NTLogFileTable[MyStrings.LCase(logfile)]), out logfileid);
                                if (logfileid == 0)
                                {
                                    logfileid = _db.GetUniqueKey(sqlcon, "SELECT logfileid FROM tblntlogfile WHERE logfile = @logfile", "INSERT INTO tblntlogfile(logfile) VALUES (@logfile)",  _db.NewDBParameter("@logfile", logfile));
                                    _scanConfig.NTLogFileTable.Add(MyStrings.LCase(logfile), logfileid);
                                }
                            }

                            myrow["logfileid"] = logfileid;

                            // LogUser
                            lock (_scanConfig.LockNTLogUserTable)
                            {
                                // Same lookup-or-insert for the event's user name, with its own
                                // lock and cache.
                                int.TryParse(Convert.ToString(_scanConfig.NTLogUserTable[MyStrings.LCase(loguser)]), out loguserid);
                                if (loguserid == 0)
                                {
                                    loguserid = _db.GetUniqueKey(sqlcon, "SELECT loguserid FROM tblntloguser WHERE loguser = @loguser", "INSERT INTO tblntloguser(loguser) VALUES (@loguser)",  _db.NewDBParameter("@loguser", loguser));
                                    _scanConfig.NTLogUserTable.Add(MyStrings.LCase(loguser), loguserid);
                                }
                            }

                            myrow["loguserid"] = loguserid;

                            // LogSource
                            lock (_scanConfig.LockNTLogSourceTable)
                            {
                                // Same lookup-or-insert for the event source name.
                                int.TryParse(Convert.ToString(_scanConfig.NTLogSourceTable[MyStrings.LCase(sourcename)]), out sourcenameid);
                                if (sourcenameid == 0)
                                {
                                    sourcenameid = _db.GetUniqueKey(sqlcon, "SELECT sourcenameid FROM tblntlogsource WHERE sourcename = @sourcename", "INSERT INTO tblntlogsource(sourcename) VALUES (@sourcename)", _db.NewDBParameter("@sourcename", sourcename));
                                    _scanConfig.NTLogSourceTable.Add(MyStrings.LCase(sourcename), sourcenameid);
                                }
                            }

                            myrow["sourcenameid"] = sourcenameid;

                            // Message
                            messageAsHash = sha1Hasher.GetSHA1(MyStrings.LCase(msg));
                            // Messages are keyed by the SHA-1 of their lowercased text, so
                            // messages that differ only in case share one row, while the stored
                            // text keeps the case of the first one inserted.
                            lock (_scanConfig.LockNTLogMessageTable)
                            {
                                int.TryParse(Convert.ToString(_scanConfig.NTLogMessageTable[messageAsHash]), out messageid);
                                if (messageid == 0)
                                {
                                    messageid = _db.GetUniqueKey(sqlcon, "SELECT messageid FROM tblntlogmessage WHERE [hash] = @hash", "INSERT INTO tblntlogmessage([hash],[message]) VALUES (@hash,@message)",  _db.NewDBParameter("@hash", messageAsHash),  _db.NewDBParameter("@message", msg));
                                    _scanConfig.NTLogMessageTable.Add(messageAsHash, messageid);
                                }
                            }

                            myrow["messageid"] = messageid;

                            // Event code, type and time are taken from the finished row, so the
                            // alert sees the same values that are stored.
                            logrow.Eventcode = myrow["eventcode"].ToString();
                            logrow.Eventtype = myrow["Eventtype"].ToString();
                            // An exception from here, or anywhere else in one event's handling, is
                            // not caught per event; it ends the enumeration and goes to the debug
                            // log, and the rows added so far are still saved.
                            logrow.Timegenerated = Convert.ToDateTime(myrow["Timegenerated"]);
                            RstEvents.Rows.Add(myrow);
                            // Alerts are checked only when at least one mail configuration has
                            // event alerts turned on.
                            if (_scanConfig.TsysMailConfig.GetData().Any(a => a.SendEventAlerts.GetValueOrDefault()))
                            {
                                CheckAlertEvent(myAsset, logrow);
                            }
                        }
                        finally
                        {
                            // Each WMI object is disposed in the finally, including for ignored
                            // events and when the 1000 cap breaks the loop.
                            mo?.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.DBG(myAsset, ex);
                }

                // Saves all rows collected so far, even when the enumeration stopped early on an
                // error.
                TableUpdater.UpdateTable(adapter, "RstEvents", RstEvents, sqlcon);
                if (lastEvent.HasValue)
                {
                    // Saves the newest event time so the next LsEventLog call asks only for events
                    // after it.
                    _scanConfig.SetLastScannedEvent(int.Parse(myAsset.AssetID), lastEvent.Value);
                }
            }
            catch (Exception ex)
            {
                // Failures outside the enumeration, such as loading the table or saving the rows,
                // go to the shared connection error handler.
                _scanningBase.HandleConnectionError(ex, myAsset, section, sqlcon);
            }

            // Runs after success and after a handled error alike.
            myAsset.UpdateLastScan(section, newScan, sqlcon, _db);
            adapter?.Dispose();
        }
        /// <summary>
        /// Evaluates one stored event against every alert definition and queues an alert for each
        /// definition whose filters all pass.
        /// </summary>
        public void CheckAlertEvent(Asset myAsset, EvAlert alertRow)
        {
            EventAlert alert;
            var match = false;
            try
            {
                foreach (var eventAlertDefinition in _scanConfig.EventAlerts)
                {
                    // Filters within a definition are combined with AND; a definition with no
                    // filters therefore matches every event.
                    match = true;
                    foreach (EventAlertFilter eventAlertFilter in eventAlertDefinition.Filters)
                    {
                        // The compare code picks the field to test: 1 asset name, 2 event code, 3
                        // event type, 4 log file, 5 source, 6 user, 7 domain, 8 message; any other
                        // code makes the definition fail.
                        switch (eventAlertFilter.Compare)
                        {
                            case 1:
                                {
                                    if (!CheckOperator(eventAlertFilter.TheOperator, eventAlertFilter.Comparevalue, myAsset.AssetName))
                                    {
                                        match = false;
                                    }

                                    break;
                                }

                            case 2:
                                {
                                    if (!CheckOperator(eventAlertFilter.TheOperator, eventAlertFilter.Comparevalue, alertRow.Eventcode))
                                    {
                                        match = false;
                                    }

                                    break;
                                }

                            case 3:
                                {
                                    if (!CheckOperator(eventAlertFilter.TheOperator, eventAlertFilter.Comparevalue, alertRow.Eventtype))
                                    {
                                        match = false;
                                    }

                                    break;
                                }

                            case 4:
                                {
                                    if (!CheckOperator(eventAlertFilter.TheOperator, eventAlertFilter.Comparevalue, alertRow.Logfile))
                                    {
                                        match = false;
                                    }

                                    break;
                                }

                            case 5:
                                {
                                    if (!CheckOperator(eventAlertFilter.TheOperator, eventAlertFilter.Comparevalue, alertRow.Sourcename))
                                    {
                                        match = false;
                                    }

                                    break;
                                }

                            case 6:
                                {
                                    if (!CheckOperator(eventAlertFilter.TheOperator, eventAlertFilter.Comparevalue, alertRow.User))
                                    {
                                        match = false;
                                    }

                                    break;
                                }

                            case 7:
                                {
                                    if (!CheckOperator(eventAlertFilter.TheOperator, eventAlertFilter.Comparevalue, myAsset.Domain))
                                    {
                                        match = false;
                                    }

                                    break;
                                }

                            case 8:
                                {
                                    if (!CheckOperator(eventAlertFilter.TheOperator, eventAlertFilter.Comparevalue, alertRow.Message))
                                    {
                                        match = false;
                                    }

                                    break;
                                }

                            default:
                                {
                                    match = false;
                                    break;
                                }
                        }

                        // The first failing filter stops checking the rest for this definition.
                        if (!match)
                            break;
                    }

                    if (!match)
                        continue;

                    alert = new EventAlert();

                    alert.Alertname = eventAlertDefinition.Alertname;
                    // The alert's asset key is domain and name only, without the site id that
                    // queued assets carry.
                    alert.AssetUnique = myAsset.Domain + "\\" + myAsset.AssetName;
                    alert.Eventcode = alertRow.Eventcode;
                    alert.Eventtype = alertRow.Eventtype;
                    alert.Logfile = alertRow.Logfile;
                    alert.MailRecipients = eventAlertDefinition.MailRecipients;
                    alert.Message = alertRow.Message;
                    alert.Sourcename = alertRow.Sourcename;
                    alert.Timegenerated = alertRow.Timegenerated;
                    alert.Timegenerated = alertRow.Timegenerated;
                    alert.User = alertRow.User;

                    // Alerts go onto a shared static queue; sending mail is handled by whatever
                    // reads that queue.
                    ServiceStarter.EventAlertQueue.Enqueue(alert);
                }
            }
            catch (Exception ex)
            {
                Logging.Info(myAsset, ex, "Error checking alert event during event log scanning");
            }
        }
        /// <summary>
        /// Returns whether compareTo passes the operator: 1 equal and 2 not equal, both ignoring
        /// case under the current culture; 3 contains and 4 does not contain, both case-sensitive
        /// ordinal; any other operator fails.
        /// </summary>
        public bool CheckOperator(int theOperator, string compareValue, string compareTo)
        {
            bool validate = true;
            switch (theOperator)
            {
                case 1:
                    {
                        if (!string.Equals(compareValue, compareTo, StringComparison.CurrentCultureIgnoreCase))
                        {
                            validate = false;
                        }

                        break;
                    }

                case 2:
                    {
                        if (string.Equals(compareValue, compareTo, StringComparison.CurrentCultureIgnoreCase))
                        {
                            validate = false;
                        }

                        break;
                    }

                case 3:
                    {
                        // IndexOf returns -1 when the value is absent, so adding 1 gives 0 or less
                        // exactly when it is not found. Example: "Disk" in "disk error" is absent
                        // because of case, so operator 3 fails.
                        if (unchecked(compareTo.IndexOf(compareValue, StringComparison.Ordinal)) + 1 <= 0)
                        {
                            validate = false;
                        }

                        break;
                    }

                case 4:
                    {
                        if (unchecked(compareTo.IndexOf(compareValue, StringComparison.Ordinal)) + 1 > 0)
                        {
                            validate = false;
                        }

                        break;
                    }

                default:
                    {
                        validate = false;
                        break;
                    }
            }

            return validate;
        }
        /// <summary>
        /// Reads the numeric event code and source name from the WMI object and applies the ignore
        /// rules below.
        /// </summary>
        public bool IgnoreEvent(ManagementObject objMgmt)
        {
            return IgnoreEvent((int)Utils.FixDbNull<ushort>(objMgmt["eventcode"]), Utils.FixDbNull<string>(objMgmt["sourcename"]));
        }
        /// <summary>
        /// True when any ignore rule has the same source name, compared ignoring case, and either
        /// event code 0, which matches every code from that source, or exactly this code. Example:
        /// a rule with code 0 for source "Disk" drops every event from "Disk".
        /// </summary>
        public bool IgnoreEvent(int eventCode, string sourceName)
        {
            return (from a in _scanConfig.TsysEventIgnore.GetData()
                    where string.Equals(a.SourceName, sourceName, StringComparison.InvariantCultureIgnoreCase)
                    where a.EventCode == 0 || a.EventCode == eventCode
                    select a).Any();
        }

    }
}
