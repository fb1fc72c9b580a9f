/*
 * Runs the scheduled Active Directory scans kept in the tsysAdsiSchedule cache. ADSISchedule
 * checks the license, reads the cached schedules and the database time, and handles each schedule
 * that is due now. A computer schedule queues one named machine. A path schedule goes through
 * EnqueueScheduledAdsiPath: Windows machines found by an LDAP search are queued with the scan
 * progress manager, and other machines are resolved to an IP, recorded as non-Windows computers
 * and queued for an IP scan. After each due schedule, its row gets the last-scanned time, ScanNow
 * cleared and any error text, and tsysupdate is stamped. A static interrupt flag, set by Interrupt
 * and cleared by Continue, is shared by every instance and checked between schedules and between
 * search results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;
using PrineMex;
using PrineMex.Helper;
using PrineMex.Interfaces;
using BaseClasses = PrineMex.BaseClasses;
using Domain = PrineMex.BL.ActiveDirectory.Domain;
using Enums = PrineMex.Domain.Enums;

internal sealed class AdsiScheduleScanner : IAdsiScheduleScanning
{
    private readonly IScanConfig _scanConfig;

    private readonly IDB _db;
    private readonly IActiveDirectory _activeDirectory;

    /// <summary>
    /// Static, so one Interrupt call stops the loops of every instance; it is read without the
    /// lock.
    /// </summary>
    private static bool interrupt;

    /// <summary>
    /// Serialises only the database updates in Interrupt; setting and reading the flag happen
    /// outside it.
    /// </summary>
    private static readonly object interruptLock = new();

    // Deferred resolution of the IScanProgressManager singleton registered in PrineMex.DiContainer.
    static readonly Lazy<IScanProgressManager> lazyScanProgressManager =
        new Lazy<IScanProgressManager>(DiContainer.GetInstance<IScanProgressManager>);

    /// <summary>
    /// Used only to record non-Windows computers found under a scheduled path.
    /// </summary>
    private readonly IAdComputerManager _adComputerManager;
    /// <summary>
    /// Supplies database time, used both to decide whether a schedule is due and to stamp assets
    /// and schedule rows.
    /// </summary>
    private readonly IDateTimeService _dateTimeService;


    /// <summary>
    /// Every dependency is required; a null argument throws ArgumentNullException, so no service
    /// field is ever null afterwards.
    /// </summary>
    public AdsiScheduleScanner(IScanConfig scanConfig, IDB db,
        PrineMex.Interfaces.IActiveDirectory activeDirectory, IAdComputerManager adComputerManager,
        PrineMex.Utilities.IDateTimeService dateTimeService)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
        _adComputerManager = adComputerManager ?? throw new ArgumentNullException(nameof(adComputerManager));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    public void Interrupt()
    {
        // The flag is set before the lock is taken, so running loops can stop at their next check
        // without waiting for the updates below.
        interrupt = true;

        lock (interruptLock)
        {
            using var connection = _db.NewDbConnection(62, "Interrupt",
                "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\AdsiScheduleScanning.cs");
            // Clears ScanNow on every schedule row of this server, so a manual scan request does
            // not stay pending after the interrupt.
            _db.ExecuteNonQuery(connection, "UPDATE tsysAdsischedule SET ScanNow=0 WHERE servername=@servername",
                _db.NewDBParameter("@servername", _scanConfig.ThisServer));
            // The current date comes from GetCurrentDateSql as SQL text concatenated into the
            // statement, so the database evaluates the time itself.
            _db.ExecuteNonQuery(connection,
                "UPDATE tsysupdate SET ScheduledComputerScanning=" + _scanConfig.SqlRepository.GetCurrentDateSql);
        }
    }

    public void Continue()
    {
        // Only clears the flag; it does not restore the ScanNow values that Interrupt reset.
        interrupt = false;
    }

    public void ADSISchedule()
    {
        // Invariant culture makes culture-sensitive formatting and parsing on this thread
        // independent of the machine's regional settings.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        ThreadExceptionHandler threadExceptionHandler = new ThreadExceptionHandler();

        // Declared outside the try so both catch blocks can log the asset being built; it is
        // non-null only between building a computer asset and resetting it after queuing.
        BaseClasses.Asset asset = null;

        // One connection serves the whole run, including the calls to EnqueueScheduledAdsiPath,
        // and is closed in the finally block.
        var connection = _db.NewDbConnection(81, "ADSISchedule",
            "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\AdsiScheduleScanning.cs");
        try
        {
            // Without a license, the method returns before reading any schedule; LogOnce keeps
            // this repeated run from filling the log.
            if (!_scanConfig.LicenseCache.HasLicense)
            {
                Logging.LogOnce(LogSection.ScanningAD, LogLevel.Debug, "Active Directory computer scanning: no license, no schedule is scanned");
                return;
            }

            // The cast exposes GetData on the cache; ToArray takes a snapshot, so the loop works
            // on a fixed set of rows.
            var schedules = ((AbstractDataCache<int, TsysAdsiScheduleCachedRow>)_scanConfig.TsysAdsiSchedule)
                .GetData().ToArray();
            // Captured once so the Any pre-check and every per-schedule check use the same moment.
            var thisTime = _dateTimeService.GetDatabaseDateTime();

            // Check if a schedule needs running
            if (!schedules.IsNullOrEmpty() && schedules.Any(a => a.IsScheduledNow(thisTime)))
            {
                // Get and scan the computers
                Logging.LogSection(LogSection.ADAdmin_DBG_0,
                    LogLevel.I_10, "Starting scheduled scanning");

                // Every schedule is visited, not only due ones; those not due are logged as
                // skipped.
                foreach (var cachedObj in schedules)
                {
                    // Checked before each schedule; after a break, the closing log line adds
                    // "(interrupted)".
                    if (interrupt)
                    {
                        break;
                    }

                    // Per-schedule try: a failing schedule is logged and the loop moves on, and
                    // that schedule's row is not updated because the update is inside this try.
                    try
                    {
                        if (cachedObj.IsScheduledNow(thisTime))
                        {
                            // Stays empty for computer and unknown types, so their ErrorText is
                            // cleared by the update below.
                            string theseErrors = string.Empty;

                            switch (cachedObj.ScanType)
                            {
                                case (int)ScanTypes.Computer:
                                    Logging.LogSection(LogSection.ADAdmin_DBG_0,
                                        LogLevel.I_10, "Scanning computer " + cachedObj.ScanTarget +
                                                       " in domain " +
                                                       cachedObj.NetbiosDomain);
                                    // The name is cut to 15 characters by Left, e.g.
                                    // "ACCOUNTINGSERVER01" becomes "ACCOUNTINGSERVE".
                                    asset = new BaseClasses.Asset
                                    {
                                        AssetName = cachedObj.ScanTarget.Left(15),
                                        Domain = cachedObj.NetbiosDomain,
                                        AssetType = AssetTypes.SEEDLIST,
                                        LoggedOn = _dateTimeService.GetDatabaseDateTime(),
                                        ScanMethod = ScanMethod.ADSI,
                                        ScannedBy = Enums.ScannedBy.ADSITARGETED
                                    };
                                    // The unique key is domain\name\site id, e.g. "CORP\PC01\3"
                                    // for domain CORP, target PC01 and site 3.
                                    asset.AssetUnique = asset.Domain + "\\" + asset.AssetName + "\\" +
                                                        _scanConfig.SiteId;
                                    asset.ScanMethodDescription = asset.Domain + "\\" + asset.AssetName;
                                    // An empty target gives an empty name, which is not queued,
                                    // but the schedule is still marked scanned.
                                    if (asset.AssetName != string.Empty)
                                    {
                                        lazyScanProgressManager.Value.AddComputerToQueue(asset);
                                    }

                                    // Reset so an exception in a later schedule is not logged
                                    // against this asset.
                                    asset = null;
                                    break;

                                // Expands the path into computers; the error text it returns is
                                // stored on the schedule row.
                                case (int)ScanTypes.ADSIPath:
                                    Logging.LogSection(LogSection.ADAdmin_DBG_0,
                                        LogLevel.I_10, "Scanning ADSI path " + cachedObj.ScanTarget +
                                                       " in domain " +
                                                       cachedObj.NetbiosDomain);

                                    // Fill a queue of computers
                                    EnqueueScheduledAdsiPath(cachedObj.ScanTarget, cachedObj.NetbiosDomain, connection,
                                        out var errorText);
                                    theseErrors = errorText;
                                    break;

                                // An unknown type is still marked scanned below, so its ScanNow is
                                // cleared and it waits for its next due time.
                                default:
                                    Logging.LogSection(LogSection.ADAdmin_DBG_0,
                                        LogLevel.I_10,
                                        string.Format("Skipping unknown type {0} {1} in domain {2}",
                                            cachedObj.ScanType, cachedObj.ScanTarget, cachedObj.NetbiosDomain));
                                    break;
                            }

                            // Stamps database time rather than thisTime, so lastscanned reflects
                            // when this schedule finished.
                            _db.ExecuteNonQuery(connection,
                                "update tsysadsischedule set lastscanned=@lastscanned, scannow=0, ErrorText=@ErrorText where scheduleid=@scheduleid",
                                _db.NewDBParameter("@lastscanned", _dateTimeService.GetDatabaseDateTime()),
                                _db.NewDBParameter("@scheduleid", cachedObj.ID),
                                _db.NewDBParameter("@ErrorText", theseErrors));
                            _db.ExecuteNonQuery(connection,
                                "UPDATE tsysupdate SET ScheduledComputerScanning=" +
                                _scanConfig.SqlRepository.GetCurrentDateSql);
                        }
                        else
                        {
                            Logging.LogSection(LogSection.ADAdmin_DBG_0,
                                LogLevel.I_10,
                                "Skipping " + cachedObj.ScanTarget + " in domain " + cachedObj.NetbiosDomain);
                        }
                    }
                    catch (Exception e)
                    {
                        // Asset is usually null here because it is reset right after queuing; it
                        // is non-null only if building or queuing the computer asset threw.
                        if (asset == null)
                        {
                            Logging.Info(e, "Error during ADSISchedule");
                        }
                        else
                        {
                            Logging.Info(asset, e, "Error during ADSISchedule");
                        }
                    }
                }

                Logging.LogSection(LogSection.ADAdmin_DBG_0,
                    LogLevel.I_10, "Stopping scheduled scanning" + (interrupt ? " (interrupted)" : string.Empty));
            }
        }
        catch (Exception ex)
        {
            // Catches failures outside the per-schedule loop, such as the license check, the cache
            // read or the due check.
            if (asset == null)
            {
                Logging.Info(ex, "Error during ADSI Schedule");
            }
            else
            {
                Logging.Info(asset, ex, "Error during ADSI Schedule with asset");
            }
        }
        finally
        {
            // Runs on every path, including the early return without a license; the
            // null-conditional guards Dispose if the connection was never created.
            _db.CloseConn(connection);
            connection?.Dispose();
        }
    }

    /// <summary>
    /// Searches the LDAP path for computer objects and queues each one, using domain credentials
    /// and the cached domain controller. errorText ends empty on success, is set when no results
    /// come back and no plausible credential exists, may be changed by the connection setup or the
    /// scan conclusion, and becomes the exception message on failure.
    /// </summary>
    private void EnqueueScheduledAdsiPath(string path, string domain, IDbConnection connection, out string errorText)
    {
        // Declared outside the try so the catch can log its DNS name, which is still unset if the
        // failure comes first.
        Domain adDomain = new Domain();
        List<SearchResultEntry> searchresult;

        errorText = string.Empty;
        // Filled through the LDAP connection setup and passed to LdapScanConclusion when the
        // search finds nothing.
        List<ICredential> tempCredList = new List<ICredential>();
        try
        {
            // This server's row; its SADDCOMP setting decides whether disabled computers are
            // processed.
            var tsysASServersCachedRow = _scanConfig.TsysAsServersCache.ThisServer;

            string dnsName = path.GetDnsDomainFromAdsiPath();

            var tsysDomainControllersCachedRow =
                _scanConfig.TsysDomainControllers.GetData(
                    domain.Trim());
            // With no cached domain controller for the NetBIOS domain, the DNS domain taken from
            // the path is used as the server name.
            string domainController = tsysDomainControllersCachedRow != null
                ? tsysDomainControllersCachedRow.DomainControllerDns
                : path.GetDnsDomainFromAdsiPath().Trim();

            adDomain.DnsName = dnsName.Trim();
            adDomain.NetbiosName = domain.Trim();
            // The DNS name is converted back to ADSI form and lower-cased; it is passed to the
            // paged search.
            adDomain.ADSIName = dnsName.Trim().ConvertDnsToAdsi().ToLower();

            var networkCredential = new NetworkCredential();

            searchresult = null;
            // Only Domain-family credentials for this NetBIOS domain are used, both for the LDAP
            // bind and for the queued Windows assets.
            var cachedCreds = _scanConfig.CredentialManager.GetAllCredentialsForDomain(adDomain.NetbiosName)
                .Get(CredentialFamily.Domain);
            var errorDetails = string.Empty;
            // errorText, networkCredential and errorDetails are passed by ref, so the connection
            // setup can already set the error text returned to the schedule.
            var ldapClient = new LsLdapConnection(adDomain, domain, domainController, cachedCreds, tempCredList,
                _scanConfig, LogSection.ADAdmin_DBG_0,
                ScanningErrorType.EnqueueScheduledAdsiPath, ref errorText, ref networkCredential, ref errorDetails);

            using (ldapClient)
            {
                Logging.LogSection(LogSection.AssetScanning_DBG_3,
                    LogLevel.I_0, "processing ldap path " + path);
                // When interrupted before searching, searchresult stays null, so the empty-result
                // check further down does not run.
                if (!interrupt)
                {
                    // Only computer objects are requested, with just the name, DNS host name,
                    // operating system and account-control attributes read below.
                    searchresult = _activeDirectory.PerformPagedSearch(ldapClient.Connection, path,
                        "(&(objectCategory=computer))",
                        new[]
                        {
                            "cn", "DNShostname", "operatingSystem",
                            "userAccountControl"
                        }, adDomain.ADSIName, true);

                    if (!searchresult.IsNullOrEmpty())
                    {
                        foreach (var result in searchresult)
                        {
                            if (interrupt)
                            {
                                break;
                            }
                            // Per-entry try: a malformed entry is logged with its stack trace and
                            // the loop continues with the next one.
                            try
                            {
                                string dnsHostname = string.Empty;
                                // A missing or unreadable DNS host name leaves an empty string,
                                // which later only rules out the hostname IP fallback.
                                try
                                {
                                    if (result.Attributes["DNShostname"] != null &&
                                        result.Attributes["DNShostname"][0] != null)
                                    {
                                        dnsHostname =
                                            result.Attributes["DNShostname"][0].ToString()
                                                .Trim().ToLowerInvariant();
                                    }
                                }
                                catch
                                {
                                    dnsHostname = string.Empty;
                                }

                                string remoteOs = string.Empty;
                                // On a failure the OS stays empty, so the entry is handled as
                                // non-Windows.
                                try
                                {
                                    var attribute = result.Attributes["operatingSystem"];
                                    if (attribute != null && attribute.Count > 0)
                                    {
                                        remoteOs = attribute[0].ToString().ToLowerInvariant().Trim();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logging.DBG(ex, "Error checking operating system via Adsi");
                                }

                                // Treated as enabled when userAccountControl is absent.
                                bool isDeviceEnabled = true;

                                if (result.Attributes["userAccountControl"] != null &&
                                    result.Attributes["userAccountControl"].Count > 0)
                                {
                                    const int ADS_UF_ACCOUNTDISABLE = 0x0002;
                                    var uac =
                                        Convert.ToInt32(result.Attributes["userAccountControl"][0]);
                                    // Tests the account-disabled bit: 4098 (0x1002) & 2 = 2 means
                                    // disabled, while 4096 & 2 = 0 means enabled.
                                    isDeviceEnabled = ((uac & ADS_UF_ACCOUNTDISABLE) == 0);
                                }

                                // Disabled computers are skipped unless this server's SADDCOMP is
                                // set.
                                if (!tsysASServersCachedRow.SADDCOMP && !isDeviceEnabled)
                                {
                                    Logging.LogSection(LogSection.ADAdmin_DBG_0,
                                        LogLevel.I_10,
                                        result.DistinguishedName +
                                        " is disabled in Active Directory, and service " +
                                        _scanConfig.ThisServer +
                                        " is configured to prevent scanning of disabled computers");
                                    continue;
                                }

                                // The OS was lower-cased above, so "Windows Server" and "Hyper-V
                                // Server" both match.
                                if (remoteOs.Contains("windows") || remoteOs.Contains("hyper-v"))
                                {
                                    // return a Windows target
                                    var windowsRefAsset = new BaseClasses.Asset
                                    {
                                        AssetName = result.Attributes["cn"][0].ToString().Left(15),
                                        Domain = domain,
                                        LoggedOn = _dateTimeService.GetDatabaseDateTime(),
                                        FQDN = dnsHostname,
                                        ScanMethod = ScanMethod.ADSI,
                                        ScanMethodDescription = path,
                                        ScannedBy = Enums.ScannedBy.ADSITARGETED
                                    };

                                    // The asset's credentials are replaced by this domain's
                                    // Domain-family credentials.
                                    windowsRefAsset.Credentials.ClearAll();
                                    windowsRefAsset.Credentials.Add(cachedCreds);

                                    windowsRefAsset.AssetUnique = windowsRefAsset.Domain + "\\" +
                                                                  windowsRefAsset.AssetName + "\\" +
                                                                  _scanConfig.SiteId;

                                    // The OU is the distinguished name after its first comma:
                                    // "CN=PC01,OU=Sales,DC=corp,DC=local" gives
                                    // "OU=Sales,DC=corp,DC=local". Without a comma, IndexOf
                                    // returns -1, posOu is 0 and OU stays unset.
                                    var posOu = result.DistinguishedName.IndexOf(",", StringComparison.Ordinal) + 1;
                                    if (posOu != 0)
                                    {
                                        windowsRefAsset.OU = result.DistinguishedName.Substring(posOu);
                                    }

                                    if (windowsRefAsset.AssetName != string.Empty)
                                    {
                                        Logging.LogSection(LogSection.ADAdmin_DBG_0, LogLevel.I_10,
                                            "Adding Windows " + windowsRefAsset.AssetUnique + " to queue");
                                        lazyScanProgressManager.Value.AddComputerToQueue(windowsRefAsset);
                                    }
                                    else
                                    {
                                        Logging.LogSection(LogSection.ADAdmin_DBG_0, LogLevel.I_10,
                                            "Skipping Windows without name");
                                    }
                                }
                                else
                                {
                                    // Save a non-Windows target
                                    string ip = PrineMex.Utilities.IpAddresses.IpTools.GetIpAddress(
                                        result.Attributes["cn"][0].ToString());
                                    // The cn is resolved first; the DNS host name is tried only
                                    // when that yields no address.
                                    if (ip == string.Empty && dnsHostname != string.Empty)
                                    {
                                        ip = PrineMex.Utilities.IpAddresses.IpTools.GetIpAddress(dnsHostname);
                                    }

                                    // With no resolvable address, the entry is neither recorded
                                    // nor queued.
                                    if (ip != string.Empty)
                                    {
                                        Logging.LogSection(LogSection.ADAdmin_DBG_0, LogLevel.I_10,
                                            "Adding/updating AD data for non-Windows asset with IP address " + ip +
                                            ".");

                                        // Dashes in the MAC are turned into colons, e.g.
                                        // "00-1A-2B-3C-4D-5E" becomes "00:1A:2B:3C:4D:5E".
                                        var macAddress = DeviceHelpers.GetMacAddress(IPAddress.Parse(ip), out _, 3, false)
                                            .Replace('-', ':');
                                        var assetName = result.Attributes["cn"][0].ToString().Left(15);

                                        int scanid = 0;
                                        // The context is built on the schedule's shared connection
                                        // and disposed right after the insert.
                                        using (var context = new PrineMex.DL.Toolkit.DbContextFactory().Create(connection,
                                            308, "EnqueueScheduleAdsiPath",
                                            "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\AdsiScheduleScanning.cs"))
                                        {
                                            scanid = _adComputerManager.AddNonWindowsComputer(ip, macAddress,
                                                assetName,
                                                domain, context);
                                        }

                                        // The lookup runs only for a positive scan id, on its own
                                        // connection disposed at the end of the block.
                                        if (scanid > 0)
                                        {
                                            using var lookupConnection = _db.NewDbConnection(315,
                                                "EnqueueScheduleAdsiPath",
                                                "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\AdsiScheduleScanning.cs");
                                            _activeDirectory.ComputerLookup(assetName, domain,
                                                scanid.ToString(), null,
                                                lookupConnection);
                                        }

                                        // The IP is queued for scanning whether or not a computer
                                        // record was created.
                                        AssetRescanner.EnqueueIpScan(ip, ScanMethod.ADSI, path, false, true);
                                    }
                                }
                            }
                            catch (Exception er)
                            {
                                Logging.Info(string.Concat(new string[]
                                {
                                    "Error getting properties during enqueue schedule adsi path ",
                                    er.Message,
                                    "\r\n",
                                    er.StackTrace
                                }));
                            }
                        }
                    }
                }

                // Runs only when the search returned a list with no entries and no interrupt
                // happened.
                if (!interrupt && searchresult?.Count == 0)
                {
                    // Looks for a username like "CORP\svc" for domain CORP: it must contain a
                    // backslash and start with the domain name, ignoring case.
                    if (!cachedCreds.Any(cred => cred.Username != null &&
                                                 cred.Username.Contains('\\') &&
                                                 cred.Username.StartsWith(domain,
                                                     StringComparison.InvariantCultureIgnoreCase)))
                    {
                        DbLogging.LogToDB(ScanningErrorType.AdScanNoPotentialCredentials,
                            "No potentially correct credentials defined for Domain: " +
                            adDomain.NetbiosName,
                            _scanConfig.ThisServer);
                        errorText = "No potentially correct credentials";
                    }

                    // When credentials were tried during the bind, LdapScanConclusion can refine
                    // the error text.
                    if (tempCredList.Count > 0)
                    {
                        AdMethods.LdapScanConclusion(adDomain, tempCredList,
                            ScanningErrorType.EnqueueScheduledAdsiPath,
                            _scanConfig, ref errorText);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Logging.Info("Error during enqueue schedule adsi path: " + adDomain.DnsName + " " + e.Message);
            // The exception message replaces any error text set earlier.
            errorText = e.Message;
        }
    }
}
