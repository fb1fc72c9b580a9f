/*
 * Looks up computers, users and groups in Active Directory over LDAP and hands each object it
 * finds to ADObject, which writes it through a database connection the caller supplies. It also
 * resolves domain names, domain controllers, last-logon times, and the domain and user of the
 * local machine. Most lookups try the Active Directory credentials configured for a domain in
 * order, and call SetCorrectCredentialForDomain with the first one whose bind or search completes.
 * ComputerLookupAsync feeds one static background thread that drains a queue, fills in missing
 * FQDNs and runs throttled computer and user lookups. Static tables shared by every instance hold
 * the last lookup time per computer and per user (a 20-hour throttle), resolved domain names, and
 * domains skipped for five minutes. Scheduled OU scans page through groups and users, gather
 * domain-controller and password-age data, optionally merge lastLogon values, and write relations
 * in one batch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using Ralvorix.Scanning;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;
using PrineMex.BaseClasses;
using PrineMex.Enums;
using PrineMex.Interfaces;
using PrineMex.Win32;
using Microsoft.Win32;
using LogLevel = PrineMex.Utilities.Logging.LogLevel;
using LogSection = PrineMex.Utilities.Logging.LogSection;
using Domain = PrineMex.BL.ActiveDirectory.Domain;
using SearchScope = System.DirectoryServices.SearchScope;
using IADODBConnection = System.Data.IDbConnection;
using IBLite = PrineMex.Utilities.Data.IDB;

namespace PrineMex
{
    /// <summary>
    /// Implements IActiveDirectory. Instance members read configuration, credentials and cached
    /// domain-controller rows through _scanConfig, while the static fields below are shared by
    /// every instance in the process.
    /// </summary>
    public class ActiveDirectory : IActiveDirectory
    {
        private readonly global::PrineMex.BL.IScanConfig _scanConfig;
        private readonly IBLite _db;
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// All three dependencies are required: a null argument throws ArgumentNullException naming
        /// that parameter, so later members use the fields without null checks.
        /// </summary>
        public ActiveDirectory(global::PrineMex.BL.IScanConfig scanConfig, IBLite db, IDateTimeService dateTimeService)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _db = db ?? throw new ArgumentNullException("db");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        }

        private static readonly Hashtable _userLookupTimes = new Hashtable();
        private static readonly object _userLookupLock = new object();
        /// <summary>
        /// The same throttle table for computers. It is keyed by lowercased "domain\assetname" and
        /// guarded by _computerLookupLock in ComputerLookupThrottled.
        /// </summary>
        private static readonly Hashtable _computerLookupTimes = new Hashtable();
        private static readonly object _computerLookupLock = new object();
        /// <summary>
        /// Guards _domainNames, which GetNetbiosDomainName and GetDnsDomainName read and fill,
        /// possibly from different threads.
        /// </summary>
        private static readonly object _domainNameLock = new object();
        /// <summary>
        /// Case-insensitive cache of resolved domain names; every write stores a lowercased DNS
        /// name as the value. Entries are only added, never removed, so a resolved name lasts for
        /// the life of the process.
        /// </summary>
        private static readonly Dictionary<string, string> _domainNames = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// The single worker thread started by ComputerLookupAsync. It is created under
        /// _lookupQueueLock and never reset, so at most one worker drains the queue.
        /// </summary>
        private static Thread _lookupThread = null;
        /// <summary>
        /// Assets waiting for the worker. Both the enqueue in ComputerLookupAsync and the dequeue
        /// in ProcessLookupQueue hold _lookupQueueLock.
        /// </summary>
        private static readonly Queue<IAsset> _lookupQueue = new Queue<IAsset>();
        private static readonly object _lookupQueueLock = new object();
        /// <summary>
        /// Maps a domain name to the database time until which the worker skips assets of that
        /// domain. Only ProcessLookupQueue and CleanupUnavailableDomains use it, and both run on
        /// the one worker thread, so it takes no lock.
        /// </summary>
        private static readonly Dictionary<string, DateTime> _unavailableDomains = new Dictionary<string, DateTime>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Finds the computer account, which is the asset name with "$" appended as AD names
        /// computer accounts, then builds an ADObject from it and writes it and its relations
        /// through sqlConnection. A null domainsNotAvailableList makes GetLdapPath resolve the
        /// domain with GetDnsDomainName. A non-null list makes it use GetDomainControllerDns, which
        /// adds unreachable domains to that list. Any exception is logged at info level and
        /// swallowed, so callers never see a failure.
        /// </summary>
        public void ComputerLookup(string assetName, string assetDomain, string assetId, Hashtable domainsNotAvailableList, IADODBConnection sqlConnection)
        {
            try
            {
                Logging.LogSection(LogSection.AD_Detailed, LogLevel.Debug, "Getting LdapPath for computer " + assetName);
                // The out credentials are the ones GetLdapPath tried last, which are the ones that
                // found the path whenever it is non-empty. They are reused below, so the bind uses
                // the same account as the search.
                var ldapPath = GetLdapPath(assetName + "$", assetDomain, domainsNotAvailableList, out var sqlUserName, out var sqlPassword, out _);
                if (string.IsNullOrWhiteSpace(ldapPath))
                {
                    Logging.LogSection(LogSection.AD_Detailed, LogLevel.Debug, "LdapPath not found for " + assetName);
                    return;
                }
                // The server row is read here and later passed to WriteRelationsToDb together with
                // the same credentials.
                var userSite = _scanConfig.TsysAsServersCache.ThisServer;
                Logging.LogSection(LogSection.AD_Detailed, LogLevel.Debug, "LdapPath found for " + assetName + ": " + ldapPath);
                // A null user name, which GetLdapPath sets for blank credentials, makes
                // DirectoryEntry bind as the current process identity.
                using (var entry = new DirectoryEntry(ldapPath, sqlUserName, sqlPassword, AuthenticationTypes.Secure))
                {
                    Logging.LogSection(LogSection.AD_Detailed, LogLevel.Debug, "Creating AD Computer: " + ldapPath);
                    var adObject = ADObject.CreateAdComputer(entry, assetDomain, assetId);

                    // If CreateAdComputer returns null, the lookup ends without writing anything.
                    if (adObject == null)
                    {
                        Logging.LogSection(LogSection.AD_Detailed, LogLevel.Debug, "Computer null!");
                        return;
                    }

                    // The object row is written before its relations.
                    adObject.WriteToDb(sqlConnection);
                    adObject.WriteRelationsToDb(sqlUserName, sqlPassword, userSite, sqlConnection);
                }
            }
            catch (Exception exception)
            {
                Logging.Info("Active directory computer lookup for " + assetDomain + "\\" + assetName + "$ : " + exception.Message + "\r\n" + exception.StackTrace);
            }
        }

        /// <summary>
        /// Tries each Active Directory credential of the domain in order until one completes a
        /// sAMAccountName search, and returns the found ADsPath or null. The first credential whose
        /// search does not throw is recorded as correct even if the account is absent, and the loop
        /// stops there. A credential is skipped when the domain resolves to an empty name or when
        /// binding or searching throws. Example: of three credentials, the first throws and the
        /// second resolves no name; the third is tried and, if its search completes, becomes the
        /// correct credential.
        /// </summary>
        private string GetLdapPath(string accountName, string domain, Hashtable domainsNotAvailableList, out string username, out string password, out string displayName)
        {
            var credentialIndex = 0;
            username = null;
            password = null;
            displayName = null;
            // Only credentials of the Active_Directory family are tried. An empty list skips the
            // loop and returns null with all out values left null.
            var allCredentialsForDomain = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain).Get(CredentialFamily.Active_Directory);
            while (credentialIndex != allCredentialsForDomain.Count)
            {
                try
                {
                    username = allCredentialsForDomain[credentialIndex].Username;
                    password = allCredentialsForDomain[credentialIndex].Password.SecureStringToString();
                    displayName = allCredentialsForDomain[credentialIndex].DisplayName;

                    // The resolver depends on the caller. Without a not-available list, the name
                    // comes from the caches or a domain lookup in GetDnsDomainName. With one,
                    // GetDomainControllerDns is used, and it may record the domain as unavailable.
                    var dnsDomainControllerIp = domainsNotAvailableList == null ? GetDnsDomainName(domain, username, password) : GetDomainControllerDns(domain, domainsNotAvailableList);

                    if (string.IsNullOrEmpty(dnsDomainControllerIp))
                    {
                        credentialIndex++;
                        continue;
                    }

                    // An empty user name means the credential has no account, so null is passed on
                    // and DirectoryEntry binds as the process identity.
                    if (username == string.Empty)
                    {
                        username = null;
                        password = null;
                    }

                    using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + dnsDomainControllerIp, username, password, AuthenticationTypes.Secure))
                    {
                        using (DirectorySearcher searcher = new DirectorySearcher(entry))
                        {
                            // Escapes filter characters as in RFC 4515 after UCase. The backslash
                            // is replaced first, so the backslashes added for parentheses and
                            // asterisks are not escaped again. Example: PC(1)$ becomes PC\281\29$.
                            searcher.Filter = "(sAMAccountName=" + accountName.UCase().Replace("\\", "\\5c").Replace("(", "\\28").Replace(")", "\\29").Replace("*", "\\2a") + ")";
                            searcher.SearchScope = SearchScope.Subtree;
                            // FindOne returns null when no entry matches. A thrown exception
                            // instead moves on to the next credential.
                            SearchResult searchResult = searcher.FindOne();
                            // This runs before the result is checked, so a credential that binds
                            // but does not find the account is still marked correct.
                            _scanConfig.CredentialManager.SetCorrectCredentialForDomain(domain, CredentialFamily.Active_Directory, allCredentialsForDomain[credentialIndex].ID);
                            return searchResult?.Path;
                        }
                    }
                }
                catch (Exception exception)
                {
                    credentialIndex++;
                    // A failure is logged only after the last credential fails, and only when the
                    // message contains neither of the two listed error codes (compared
                    // case-insensitively).
                    if (credentialIndex == allCredentialsForDomain.Count && !exception.Message.ToLowerInvariant().Contains("0x80072116") && !exception.Message.ToLowerInvariant().Contains("0x80005000"))
                    {
                        Logging.Info("Get LDAP Path '" + domain + "\\" + accountName + "': " + exception.Message);
                    }
                    continue;
                }
                finally
                {
                    // Runs on every path, including the return above, so the out user name and
                    // password handed to the caller are null rather than blank or whitespace.
                    if (string.IsNullOrWhiteSpace(username))
                    {
                        username = null;
                        password = null;
                    }
                }
            }
            // Reached only when every credential was skipped or failed.
            return null;
        }

        /// <summary>
        /// Queues a domain-joined asset for background lookup and starts the worker on the first
        /// call; assets not part of a domain are ignored. The duplicate check compares AssetUnique
        /// only against assets still waiting, so an asset the worker has already dequeued can be
        /// queued again. The queue has no size limit.
        /// </summary>
        public void ComputerLookupAsync(IAsset asset)
        {
            var fasset = asset;
            if (!fasset.PartOfDomain)
                return;

            // Starting the thread and enqueueing under the same lock keeps two callers from each
            // starting a worker.
            lock (_lookupQueueLock)
            {
                if (_lookupThread == null)
                {
                    // IsBackground lets the process exit while this endless worker is still
                    // running.
                    _lookupThread = new Thread(ProcessLookupQueue) { IsBackground = true, Name = "Lookup AD async" };
                    _lookupThread.Start();
                }
                if (_lookupQueue.All(a => a.AssetUnique != fasset.AssetUnique))
                {
                    _lookupQueue.Enqueue(fasset);
                }
            }
        }

        /// <summary>
        /// Worker loop that never exits. It polls the queue once a second while it is empty and
        /// otherwise handles one asset per pass. For each asset it first lifts expired domain
        /// blocks, then resolves and stores a missing FQDN. It then runs the throttled computer
        /// lookup and, if the asset has a user name, the throttled user lookup, all on one new
        /// database connection. Any exception is logged and the loop carries on with the next
        /// asset.
        /// </summary>
        private void ProcessLookupQueue()
        {
            // Sets invariant culture on the worker, so number and date formatting in code running
            // on this thread does not depend on the machine's locale.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var exceptionHandler = new ThreadExceptionHandler();
            while (true)
            {
                try
                {
                    // Get new assets to enumerate
                    IAsset asset = null;
                    // The dequeue happens under the lock, but the lookup runs outside it, so
                    // ComputerLookupAsync callers are not blocked during slow directory calls.
                    lock (_lookupQueueLock)
                    {
                        if (_lookupQueue.Count > 0)
                            asset = _lookupQueue.Dequeue();
                    }

                    if (asset == null)
                    {
                        // Idle wait: new assets are picked up within about a second.
                        Thread.Sleep(1000);
                        continue;
                    }

                    // Clean up the domains for which information could not be retrieved after a certain timeout
                    CleanupUnavailableDomains();

                    Logging.LogSection(LogSection.AD_Detailed, LogLevel.Debug, asset,
                        $"Asset is part of domain {asset.Domain}: {asset.PartOfDomain}");

                    // An asset whose domain is in the skip list is dropped, not requeued. It is
                    // looked up again only if it is queued again later.
                    if (asset.PartOfDomain && !_unavailableDomains.ContainsKey(asset.Domain))
                    {
                        // A fresh connection is opened for each asset and disposed when that asset
                        // is done.
                        using (var sqlConnection = _db.NewDbConnection(_scanConfig.ConnectionString, 225, "AdLookupRun", "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\ActiveDirectory.cs"))
                        {
                            // When no FQDN is known, GetComputerFqdn is tried. An empty result
                            // blocks the domain for five minutes of database time: a failure at
                            // time T blocks it until T plus five minutes, and
                            // CleanupUnavailableDomains lifts the block on the first pass after
                            // that. This asset still continues to the lookups below; only later
                            // assets of that domain are skipped.
                            if (string.IsNullOrEmpty(asset.FQDN))
                            {
                                asset.FQDN = GetComputerFqdn(asset);
                                if (string.IsNullOrEmpty(asset.FQDN))
                                {
                                    _unavailableDomains[asset.Domain] = _dateTimeService.GetDatabaseDateTime().AddMinutes(5);
                                }
                                else
                                {
                                    // A found FQDN is stored on the asset row with a parameterized
                                    // update.
                                    _db.ExecuteNonQuery(sqlConnection, "UPDATE tblAssets SET FQDN=@fqdn WHERE AssetID=@AssetID", _db.NewDBParameter("@fqdn", asset.FQDN), _db.NewDBParameter("@AssetID", asset.AssetID));
                                }
                            }
                            // The connection is opened before the lookups, which write through it.
                            _db.OpenConn(sqlConnection);

                            Logging.LogSection(LogSection.AD_Detailed, LogLevel.Debug, asset, "Starting Computer Lookup: " + asset.AssetName);
                            // ComputerLookupThrottled may skip the lookup if this computer was
                            // looked up within the last 20 hours.
                            ComputerLookupThrottled(asset.AssetName, asset.Domain, asset.AssetID, sqlConnection);

                            // A null UserName passes this test, but the three-argument UserLookup
                            // returns early for null or whitespace names.
                            if (asset.UserName != string.Empty)
                            {
                                Logging.LogSection(LogSection.AD_Detailed_OU, LogLevel.Debug, asset, "Starting User Lookup: " + asset.UserName);
                                UserLookup(asset.UserName, asset.UserDomain, sqlConnection);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    Logging.Info("Error in async AD lookup: " + exception.Message + "\r\n" + exception.StackTrace);
                }
            }
        }

        /// <summary>
        /// Skips the workgroup and mshome names, then runs ComputerLookup at most once per 20 hours
        /// per lowercased domain\name key. The time is stored before the lookup, so a failed lookup
        /// also waits the full 20 hours. Example: after a lookup at hour 0, a call at hour 19 is
        /// skipped. At hour 20 the stored time equals now minus 20 hours, the &lt;= test holds, and
        /// the lookup runs. Passing a null list makes ComputerLookup resolve domains through
        /// GetDnsDomainName.
        /// </summary>
        private void ComputerLookupThrottled(string assetName, string assetDomain, string assetId, IADODBConnection sqlConnection)
        {
            if (string.Equals(assetDomain, "workgroup", StringComparison.InvariantCultureIgnoreCase) || string.Equals(assetDomain, "mshome", StringComparison.InvariantCultureIgnoreCase))
            {
                Logging.LogSection(LogSection.AD_Detailed, LogLevel.Debug, "Domain = " + assetDomain + ", workgroup and mshome domains are skipped");
                return;
            }

            var lookupKey = (assetDomain + "\\" + assetName).LCase();
            var lookup = false;

            // The check and the time stamp happen under one lock, so two threads cannot both
            // decide to look up the same computer. The slow lookup runs after the lock is
            // released.
            lock (_computerLookupLock)
            {
                if (!_computerLookupTimes.ContainsKey(lookupKey) || Convert.ToDateTime(_computerLookupTimes[lookupKey]) <= _dateTimeService.GetDatabaseDateTime().AddHours(-20.00))
                {
                    _computerLookupTimes[lookupKey] = _dateTimeService.GetDatabaseDateTime();
                    lookup = true;
                }
            }

            if (lookup)
                ComputerLookup(assetName, assetDomain, assetId, null, sqlConnection);
        }

        /// <summary>
        /// Removes skip-list entries whose expiry is earlier than the current database time, so
        /// those domains are tried again.
        /// </summary>
        private void CleanupUnavailableDomains()
        {
            // Keys are copied to an array first, because removing from a Dictionary while
            // enumerating its Keys would throw InvalidOperationException.
            var domainKeys = new string[_unavailableDomains.Keys.Count];
            _unavailableDomains.Keys.CopyTo(domainKeys, 0);
            foreach (var domainKey in domainKeys)
            {
                if (_unavailableDomains[domainKey] < _dateTimeService.GetDatabaseDateTime())
                    _unavailableDomains.Remove(domainKey);
            }
        }

        /// <summary>
        /// Finds the user's ADsPath with GetLdapPath, optionally gathers extra domain data and
        /// last-logon times, then builds the user ADObject and writes it and its relations.
        /// extraParameters is passed by ref so a caller scanning several users can fill it once and
        /// reuse it; GetExtraAdData runs only while it is empty. Nothing is written if the path is
        /// not found, if the object comes back null, or if the account is disabled and SADDUSER is
        /// off. Exceptions are logged as warnings unless the message contains the listed error
        /// code.
        /// </summary>
        public void UserLookup(string adUserName, string adUserDomain, Hashtable domainsNotAvailableList, IADODBConnection sqlConnection, ref Dictionary<string, object> extraParameters, bool multipleUsers = false)
        {
            try
            {
                global::PrineMex.BL.ActiveDirectory.Domain myDomain;
                var userSite = _scanConfig.TsysAsServersCache.ThisServer;

                Logging.LogSection(LogSection.AD_Detailed_OU, LogLevel.Debug, "Getting LdapPath for user: " + adUserName);

                var ldapPath = GetLdapPath(adUserName, adUserDomain, domainsNotAvailableList, out var sqlUserName, out var sqlPassword, out var displayName);
                if (string.IsNullOrEmpty(ldapPath))
                {
                    Logging.LogSection(LogSection.AD_Detailed_OU, LogLevel.Debug, "LdapPath not found for " + adUserName);
                    return;
                }
                Logging.LogSection(LogSection.AD_Detailed_OU, LogLevel.Debug, "LdapPath found for " + adUserName + ": " + ldapPath);

                // The domain part of the path starts at the first "dc=", in any case. For example,
                // a path ending in CN=A,OU=B,DC=corp,DC=lan gives DC=corp,DC=lan. If there is no
                // "dc=", the extra data is skipped and the user is still created below.
                var currentOrgUnitLdapPath = ldapPath.IndexOf("dc=", StringComparison.InvariantCultureIgnoreCase);
                if (currentOrgUnitLdapPath > -1)
                {
                    var currentOu = ldapPath.Substring(currentOrgUnitLdapPath);
                    var tsysDomainControllersCachedRow = _scanConfig.TsysDomainControllers.GetData(adUserDomain.Trim());
                    // A cached domain-controller row for the NetBIOS name is used first; otherwise
                    // the DNS name is derived from the DC= components.
                    var dnsControllerDns = tsysDomainControllersCachedRow != null ? tsysDomainControllersCachedRow.DomainControllerDns : currentOu.GetDnsDomainFromAdsiPath().Trim();
                    // For Username only the part after the last backslash is kept, so CORP\svc
                    // becomes svc. A null user name or password becomes an empty string first.
                    myDomain = new global::PrineMex.BL.ActiveDirectory.Domain
                    {
                        DnsName = dnsControllerDns,
                        NetbiosName = adUserDomain.Trim().ToLowerInvariant(),
                        ADSIName = currentOu.GetDnsDomainFromAdsiPath().Trim().ConvertDnsToAdsi().ToLower(),
                        Username = (sqlUserName ?? "").Split('\\').LastOrDefault(),
                        Password = (sqlPassword ?? "").StringToSecureString()
                    };

                    var credential = new NetworkCredential(myDomain.Username, myDomain.Password);

                    // Fetched only while the dictionary is empty. DC= is lowercased to dc= before
                    // the path is passed on.
                    if (extraParameters.Count == 0)
                        extraParameters = GetExtraAdData(currentOu.Replace("DC=", "dc="), dnsControllerDns, myDomain, credential, displayName, AuthType.Anonymous);

                    // An existing last-logon map holding at most one user is dropped and rebuilt
                    // from every domain controller that GetExtraAdData listed. With multipleUsers
                    // the whole domain part is searched; otherwise only the user's own DN is
                    // searched. The casts assume the value types that GetExtraAdData and
                    // GetLastLogons store; any other type throws and is caught below.
                    if (userSite.ScanLastLogon)
                    {
                        if (extraParameters.ContainsKey(EnumHelper.GetDescription(ExtraAdUserParameter.LastLogonTimestamp)) && ((Dictionary<string, List<long>>)extraParameters[EnumHelper.GetDescription(ExtraAdUserParameter.LastLogonTimestamp)]).Count <= 1)
                            extraParameters.Remove(EnumHelper.GetDescription(ExtraAdUserParameter.LastLogonTimestamp));

                        if (!extraParameters.ContainsKey(EnumHelper.GetDescription(ExtraAdUserParameter.LastLogonTimestamp)) && extraParameters.ContainsKey(EnumHelper.GetDescription(ExtraAdUserParameter.DomainControllers)))
                        {
                            var domainControllers = (List<Tuple<string, bool>>)extraParameters[EnumHelper.GetDescription(ExtraAdUserParameter.DomainControllers)];
                            if (domainControllers.Count > 0)
                            {
                                if (multipleUsers)
                                {
                                    // An empty excluded controller means every listed controller
                                    // is queried.
                                    var parameterByController = GetLastLogons(currentOu.Replace("DC=", "dc="), domainControllers, myDomain.NetbiosName, String.Empty);
                                    extraParameters.Add(EnumHelper.GetDescription(ExtraAdUserParameter.LastLogonTimestamp), parameterByController);
                                }
                                else
                                {
                                    // LastIndexOf returns -1 when there is no slash; the +1 turns
                                    // that into 0, which skips the block. Example: a path ending
                                    // in /CN=A,OU=B,DC=corp,DC=lan gives CN=A,OU=B,DC=corp,DC=lan,
                                    // so only that user's lastLogon is collected.
                                    var controllerPathStartIndex = ldapPath.LastIndexOf("/", StringComparison.InvariantCultureIgnoreCase) + 1;
                                    if (controllerPathStartIndex > 0)
                                    {
                                        var orgUnit = controllerPathStartIndex > 0 ? ldapPath.Substring(controllerPathStartIndex) : "";
                                        var parameterByController = GetLastLogons(orgUnit, domainControllers, myDomain.NetbiosName, string.Empty);
                                        extraParameters.Add(EnumHelper.GetDescription(ExtraAdUserParameter.LastLogonTimestamp), parameterByController);
                                    }
                                }
                            }
                        }
                    }
                }

                // Binds with the same credentials that found the path. CreateAdObject receives the
                // extra data and last-logon map gathered above.
                using (var entry = new DirectoryEntry(ldapPath, sqlUserName, sqlPassword, AuthenticationTypes.Secure))
                {
                    Logging.LogSection(LogSection.AD_Detailed_OU, LogLevel.Debug, "Creating ADUser for " + sqlUserName);
                    var adObject = ADObject.CreateAdObject(entry, adUserDomain, userSite, extraParameters);

                    if (adObject == null)
                    {
                        Logging.LogSection(LogSection.AD_Detailed_OU, LogLevel.Debug, "User is null!");
                        return;
                    }

                    // Disabled accounts are written only when SADDUSER is on.
                    if (!userSite.SADDUSER && !adObject.IsEnabled)
                    {
                        Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"{adObject.DistinguishedName} is disabled in Active Directory, but setting prevents scanning of disabled users.");
                        return;
                    }

                    adObject.WriteToDb(sqlConnection);
                    adObject.WriteRelationsToDb(sqlUserName, sqlPassword, userSite, sqlConnection);
                }
            }
            catch (Exception exception)
            {
                // Errors carrying the listed error code are not logged; all others are logged as
                // warnings with the exception.
                if (!exception.Message.ToLower().Contains("0x80072116"))
                {
                    Logging.LogSection(LogSection.TeamCity, LogLevel.Warn, exception, "User lookup " + adUserDomain + "\\" + adUserName);
                }
            }
        }

        public void UserLookup(string adUsername, string adUserDomain, IADODBConnection sqlConnection)
        {
            if (string.IsNullOrWhiteSpace(adUsername) || string.IsNullOrWhiteSpace(adUserDomain))
	            return;

            var properAdUserName = adUserDomain + "\\" + adUsername;
            properAdUserName = properAdUserName.LCase();
            var lookup = false;

            lock (_userLookupLock)
            {
                if (!_userLookupTimes.ContainsKey(properAdUserName) || Convert.ToDateTime(_userLookupTimes[properAdUserName]) <= _dateTimeService.GetDatabaseDateTime().AddHours(-20))
                {
                    _userLookupTimes[properAdUserName] = _dateTimeService.GetDatabaseDateTime();
                    lookup = true;
                }
            }

            if (lookup)
            {
                Dictionary<string, object> extraParameters = new Dictionary<string, object>();
                UserLookup(adUsername, adUserDomain, null, sqlConnection, ref extraParameters);
            }
        }

        /// <summary>
        /// Scans every group and user under an ADSI path in one domain. It binds through
        /// LsLdapConnection, pages through groups and then users, writes each object, and then
        /// writes all relations in one call. error is set by the connection or the conclusion step,
        /// or replaced by the message of any exception. When nothing was found or nothing could be
        /// saved, AdMethods.LdapScanConclusion receives the domain and the credentials collected in
        /// newCreds. The connection is closed on every path, including after an exception.
        /// </summary>
        public void EnqueueScheduleUserAdsiPath(string adsiPath, string domainNetbiosName, IADODBConnection sqlConnection, out string error)
        {
            error = string.Empty;

            Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Scanning scheduled user adsi {adsiPath} on domain {domainNetbiosName}");

            var noResults = true;
            var myDomain = new global::PrineMex.BL.ActiveDirectory.Domain();
            var newCreds = new List<ICredential>();
            ADObject curADObject = null;
            var extraParameters = new Dictionary<string, object>();


            string orgUnitLdapPath;
            // orgUnitLdapPath keeps only the DC= part of the path. It is empty when the path has
            // none, and then no extra domain data is fetched.
            var currentOrgUnitLdapPath = adsiPath.IndexOf("dc=", StringComparison.InvariantCultureIgnoreCase);
            if (currentOrgUnitLdapPath > -1)
            {
                var currentOu = adsiPath.Substring(currentOrgUnitLdapPath);
                orgUnitLdapPath = currentOu;
            }
            else
            {
                orgUnitLdapPath = string.Empty;
            }

            var credential = new NetworkCredential();
            var contextUsername = string.Empty;
            // Anonymous is the auth type passed to both the connection and GetExtraAdData.
            var authType = AuthType.Anonymous;

            var domainControllerDates = new Dictionary<string, List<long>>();

            try
            {
                var userSite = _scanConfig.TsysAsServersCache.ThisServer;

                // Get DC information
                var tsysDomainControllersCachedRow = _scanConfig.TsysDomainControllers.GetData(domainNetbiosName.Trim());
                // A cached controller row for the NetBIOS name is preferred; otherwise the DNS
                // name is derived from the ADSI path.
                var dnsControllerDns = tsysDomainControllersCachedRow != null ? tsysDomainControllersCachedRow.DomainControllerDns : adsiPath.GetDnsDomainFromAdsiPath().Trim();
                myDomain.DnsName = dnsControllerDns;
                myDomain.NetbiosName = domainNetbiosName.Trim();
                myDomain.ADSIName = adsiPath.GetDnsDomainFromAdsiPath().Trim().ConvertDnsToAdsi().ToLower();

                var adObjects = new List<ADObject>();
                var credentialsForDomain = _scanConfig.CredentialManager.GetAllCredentialsForDomain(myDomain.NetbiosName).Get(CredentialFamily.Active_Directory);

                // error, credential and contextUsername are passed by ref. Whatever the connection
                // leaves in credential and contextUsername is used below for GetExtraAdData, and
                // the credentials it collects end up in newCreds.
                using (var ldapConnection = new LsLdapConnection(myDomain, domainNetbiosName, dnsControllerDns, credentialsForDomain, newCreds, _scanConfig, LogSection.TeamCity, ScanningErrorType.Scan_Scheduled_User, ref error, ref credential, ref contextUsername, false, AuthType.Anonymous))
                {

                    // The user filter keeps person objects that have a SID and excludes those
                    // matched by the negated bitwise samAccountType clause. GetLastLogons uses the
                    // same filter.
                    const string usersLdapPath = "(&(objectCategory=person)(objectSid=*)(!samAccountType:1.2.840.113556.1.4.804:=3))";
                    const string groupsLdapPath = "(objectCategory=group)";

                    Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Looking for groups in adsi {adsiPath} on domain {domainNetbiosName}");
                    // Passing true keeps only entries whose DC= part equals the domain's ADSIName,
                    // so objects of other domains under the path are dropped.
                    var groups = PerformPagedSearch(ldapConnection.Connection, adsiPath, groupsLdapPath, new[] { "cn", "sAMAccountName" }, myDomain.ADSIName, true);
                    Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Found {groups.Count} groups in adsi {adsiPath} on domain {domainNetbiosName}");

                    Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Looking for users in adsi {adsiPath} on domain {domainNetbiosName}");
                    var users = PerformPagedSearch(ldapConnection.Connection, adsiPath, usersLdapPath, new[] { "cn", "sAMAccountName", "lastLogon" }, myDomain.ADSIName, true);
                    Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Found {users.Count} users in adsi {adsiPath} on domain {domainNetbiosName}");

                    // Objects are processed only when at least one group or user came back.
                    noResults = groups.IsNullOrEmpty() && users.IsNullOrEmpty();
                    if (!noResults)
                    {
                        // Extra data needs both a DC= path and a credential; otherwise the
                        // dictionary stays empty.
                        if (!string.IsNullOrEmpty(orgUnitLdapPath) && credential != null)
                            extraParameters = GetExtraAdData(orgUnitLdapPath, dnsControllerDns, myDomain, credential, contextUsername, authType);
                        if (userSite.ScanLastLogon)
                        {
                            if (extraParameters.ContainsKey("domainControllers"))
                            {
                                var domainControllers = (List<Tuple<string, bool>>)extraParameters["domainControllers"];
                                // multiple is true when no listed controller named
                                // dnsControllerDns is writable. notCachedLastLogon is true when
                                // some user already has a lastLogon other than empty or "0". The
                                // other controllers are queried unless the bound server is a
                                // listed writable DC and some user already has a value. Example:
                                // controllers dc1 (writable) and dc2, bound to dc1, and one user
                                // with lastLogon 5: no query runs and an empty map is stored.
                                var multiple = domainControllers.All(a => a.Item1 != dnsControllerDns || a.Item1 == dnsControllerDns && !a.Item2);
                                var notCachedLastLogon = users.Any(a => a.Attributes.Contains("lastLogon") && !string.IsNullOrEmpty(a.Attributes["lastLogon"][0].ToString()) && a.Attributes["lastLogon"][0].ToString() != "0");
                                if (multiple || !notCachedLastLogon)
                                    domainControllerDates = GetLastLogons(adsiPath, domainControllers, myDomain.NetbiosName, dnsControllerDns);
                            }
                            // Added whenever ScanLastLogon is on, even as an empty map, so every
                            // user object sees the key.
                            extraParameters.Add(EnumHelper.GetDescription(ExtraAdUserParameter.LastLogonTimestamp), domainControllerDates);
                        }

                        _db.OpenConn(sqlConnection);

                        // Failures are collected per object so one bad entry does not stop the
                        // rest. They are logged in grouped form after the loop.
                        var groupCreationExceptions = new List<Tuple<string, Exception>>();
                        foreach (var ldap in groups)
                        {
                            try
                            {
                                // Groups are created without the extra data; only users receive
                                // extraParameters.
                                curADObject = ADObject.CreateAdObject(CreateDirectoryEntry(ldap, myDomain), myDomain.NetbiosName, userSite);
                                if (curADObject == null) continue;

                                Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Saving group {curADObject.DistinguishedName} from adsi {adsiPath} on domain {domainNetbiosName}");
                                curADObject.WriteToDb(sqlConnection);
                                adObjects.Add(curADObject);
                            }
                            catch (Exception objectCreationException)
                            {
                                groupCreationExceptions.Add(new Tuple<string, Exception>(ldap.DistinguishedName, objectCreationException));
                            }
                        }
                        LogAdScheduleExceptions("group", groupCreationExceptions, adsiPath, myDomain.ToString());

                        var userCreationExceptions = new List<Tuple<string, Exception>>();
                        foreach (var ldap in users)
                        {
                            try
                            {
                                curADObject = ADObject.CreateAdObject(CreateDirectoryEntry(ldap, myDomain), myDomain.NetbiosName, userSite, extraParameters);
                                if (curADObject == null) continue;

                                // When SADDUSER is off, disabled users are skipped rather than
                                // saved, and they are also left out of the relations batch.
                                if (!userSite.SADDUSER && !curADObject.IsEnabled)
                                {
                                    Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"{ldap.DistinguishedName} is disabled in Active Directory, but setting prevents scanning of disabled users.");
                                    continue;
                                }

                                Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Saving user {curADObject.DistinguishedName} from adsi {adsiPath} on domain {domainNetbiosName}");
                                curADObject.WriteToDb(sqlConnection);
                                adObjects.Add(curADObject);
                            }
                            catch (Exception objectCreationException)
                            {
                                userCreationExceptions.Add(new Tuple<string, Exception>(ldap.DistinguishedName, objectCreationException));
                            }
                        }
                        LogAdScheduleExceptions("user", userCreationExceptions, adsiPath, myDomain.ToString());


                        Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Parsed {adObjects.Count} users and groups from adsi {adsiPath} on domain {domainNetbiosName}");

                        // Relations are written once for every object saved above, using
                        // myDomain's Username and Password.
                        ADObject.WriteRelationsToDb(adObjects, myDomain.Username, myDomain.Password.SecureStringToString(), userSite, sqlConnection);
                        Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Saved relations from adsi {adsiPath} on domain {domainNetbiosName}");
                    }
                    else
                    {
                        Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"No data to save.");
                    }
                }

                // Closed here on success. The close after the try block also runs, including when
                // an exception was caught.
                _db.CloseConn(sqlConnection);

                // Runs the conclusion step when the search found nothing, or when every object
                // failed, came back null or was skipped.
                if (noResults || adObjects.Count == 0)
                {
                    AdMethods.LdapScanConclusion(myDomain, newCreds, ScanningErrorType.Scan_Scheduled_User, _scanConfig, ref error);
                }
            }
            catch (Exception exception)
            {
                // Any failure is logged with its stack trace, and then its message replaces error.
                Logging.Info($"Enqueue schedule user adsi path {adsiPath} : {exception.Message}\r\n{exception.StackTrace}");
                error = exception.Message;
            }

            _db.CloseConn(sqlConnection);

            Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Done scanning scheduled user adsi {adsiPath} on domain {domainNetbiosName}");
        }

        /// <summary>
        /// Logs failures in order, merging runs of adjacent entries that share an exception message
        /// into one warning. That warning names the first object of the run and adds the count.
        /// Only neighbours are merged: messages A, A, B, A give three warnings, the first with "2
        /// occurrences". An empty list logs nothing.
        /// </summary>
        private static void LogAdScheduleExceptions(string objectType, List<Tuple<string, Exception>> failures, string parentPath, string domain)
        {
            for (var i = 0; i < failures.Count; i++)
            {
                var message = $"Could not scan {objectType} {failures[i].Item1} in OU {parentPath} on domain {domain}.";
                var currentException = failures[i].Item2;

                // Count occurrences of the same exception in order to group them
                var occurrencesCounter = 1;
                // i is advanced past the run, so the for loop resumes at the first entry with a
                // different message.
                while (i < failures.Count - 1 && failures[i + 1].Item2.Message == currentException.Message)
                {
                    occurrencesCounter++;
                    i++;
                }

                Logging.LogSection(LogSection.TeamCity, LogLevel.Warn, currentException, message + (occurrencesCounter == 1 ? "" : $"{Environment.NewLine}{occurrencesCounter} occurrences.{Environment.NewLine}"));
            }
        }

        /// <summary>
        /// Builds a DirectoryEntry for a paged-search entry on the domain's DNS server, using the
        /// domain's credentials. A "/" inside the DN is escaped as \/ because ADsPath uses "/" to
        /// separate the server from the DN. Ownership of the returned entry passes to the caller;
        /// if construction throws, the exception is rethrown.
        /// </summary>
        private static DirectoryEntry CreateDirectoryEntry(SearchResultEntry searchResultEntry, global::PrineMex.BL.ActiveDirectory.Domain domain)
        {
            DirectoryEntry directoryEntry = null;
            try
            {
                directoryEntry = new DirectoryEntry("LDAP://" + domain.DnsName + "/" + searchResultEntry.DistinguishedName.Replace("/", "\\/"), domain.Username, domain.Password.SecureStringToString(), AuthenticationTypes.Secure);
                return directoryEntry;
            }
            catch
            {
                directoryEntry?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Formats a date as LDAP generalized time at midnight: the yyyyMMdd digits followed by
        /// 000000.0Z, with the time of day dropped.
        /// </summary>
        private string FormatLdapDate(DateTime date)
        {
            return $"{date:yyyyMMdd}000000.0Z";
        }

        /// <summary>
        /// Resolves a DNS domain to its NetBIOS name. It reads configurationNamingContext from the
        /// domain's RootDSE, then searches one level under CN=Partitions for the crossRef whose
        /// dnsRoot is the DNS name and which has a netBIOSName. Binds use the process identity. A
        /// name that comes back as a byte array, whose ToString is System.Byte[], yields an empty
        /// string. A missing result or property yields the DNS name itself, and a failed bind or
        /// search yields an empty string.
        /// </summary>
        private static string GetNetbiosDomainName(string dnsDomain)
        {
            lock (_domainNameLock)
            {
                // The lock is released before the directory calls, so two threads may resolve the
                // same domain at once. The ContainsKey check before Add below keeps the second one
                // from throwing.
                if (_domainNames.ContainsKey(dnsDomain))
                    return _domainNames[dnsDomain];
            }
            try
            {
                string configurationNamingContext;
                using (var directoryEntry = new DirectoryEntry("LDAP://" + dnsDomain + "/RootDse"))
                {
                    configurationNamingContext = directoryEntry.Properties["configurationNamingContext"][0].ToString();
                }
                using (var entry = new DirectoryEntry("LDAP://" + dnsDomain + "/cn=Partitions," + configurationNamingContext))
                using (var searcher = new DirectorySearcher(entry) { Filter = "(&(objectclass=crossRef)(dnsRoot=" + dnsDomain + ")(netBIOSName=*))", SearchScope = SearchScope.OneLevel })
                {
                    searcher.PropertiesToLoad.Add("netbiosname");
                    var result = searcher.FindOne();
                    try
                    {
                        var name = result.Properties["netbiosname"][0].ToString();
                        if (string.Equals(name, "system.byte[]", StringComparison.InvariantCultureIgnoreCase))
                        {
                            return string.Empty;
                        }
                        lock (_domainNameLock)
                        {
                            if (!_domainNames.ContainsKey(name))
                                _domainNames.Add(name, dnsDomain.ToLowerInvariant());
                        }
                        return name;
                    }
                    catch
                    {
                        return dnsDomain;
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Resolves a NetBIOS domain name by trying, in order, the cached domain-controller row
        /// (returning its DomainControllerDns), then _domainNames, then Domain.GetDomain. An empty
        /// user name builds the context without credentials; any other value, including null, is
        /// passed along with the password. Failures return an empty string and are not cached, so
        /// the next call tries again. GetLdapPath treats an empty result as a reason to try its
        /// next credential.
        /// </summary>
        private string GetDnsDomainName(string netbiosDomain, string username, string password)
        {
            {
                var tsysDomainControllersCachedRow = _scanConfig.TsysDomainControllers.GetData(netbiosDomain);
                if (tsysDomainControllersCachedRow != null)
                    return tsysDomainControllersCachedRow.DomainControllerDns;
            }
            
            lock (_domainNameLock)
            {
                if (_domainNames.ContainsKey(netbiosDomain))
                    return _domainNames[netbiosDomain];
            }

            try
            {
                string dnsDomain;
                using (var domain = System.DirectoryServices.ActiveDirectory.Domain.GetDomain(username == string.Empty ? new DirectoryContext(DirectoryContextType.Domain, netbiosDomain) : new DirectoryContext(DirectoryContextType.Domain, netbiosDomain, username, password)))
                    dnsDomain = domain.Name;

                // Another thread may have added the same name since the check above, hence the
                // second ContainsKey before Add.
                lock (_domainNameLock)
                {
                    if (!_domainNames.ContainsKey(netbiosDomain))
                        _domainNames.Add(netbiosDomain, dnsDomain.ToLowerInvariant());
                }
                return dnsDomain;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the cached controller DNS name for the NetBIOS domain if one exists. Otherwise
        /// it tries each Active Directory credential with Domain.GetDomain and returns the domain's
        /// name from the first that succeeds, marking that credential correct. When the last
        /// credential fails, the domain is logged and added, lowercased and with an empty value, to
        /// domainsNotAvailableList. Here the list is only written, never read. With no credentials
        /// the result is empty and nothing is added.
        /// </summary>
        private string GetDomainControllerDns(string netbiosDomain, Hashtable domainsNotAvailableList)
        {
            int credentialIndex;
            var allCredentialsForDomain = _scanConfig.CredentialManager.GetAllCredentialsForDomain(netbiosDomain).Get(CredentialFamily.Active_Directory);
            var tsysDomainControllersCachedRow = _scanConfig.TsysDomainControllers.GetData(netbiosDomain);
            if (tsysDomainControllersCachedRow != null)
                return tsysDomainControllersCachedRow.DomainControllerDns;
            for (credentialIndex = 0; credentialIndex < allCredentialsForDomain.Count; credentialIndex++)
            {
                try
                {
                    var sqlUserName = allCredentialsForDomain[credentialIndex].Username;
                    var sqlPassword = allCredentialsForDomain[credentialIndex].Password.SecureStringToString();
                    using (var domain = System.DirectoryServices.ActiveDirectory.Domain.GetDomain(string.IsNullOrEmpty(sqlUserName) ? new DirectoryContext(DirectoryContextType.Domain, netbiosDomain) : new DirectoryContext(DirectoryContextType.Domain, netbiosDomain, sqlUserName, sqlPassword)))
                    {
                        var dnsControllerDns = domain.Name;
                        _scanConfig.CredentialManager.SetCorrectCredentialForDomain(netbiosDomain, CredentialFamily.Active_Directory, allCredentialsForDomain[credentialIndex].ID);
                        return dnsControllerDns;
                    }
                }
                catch (Exception exception)
                {
                    // Only the final failure records the domain, so one bad credential among
                    // several does not mark it unavailable.
                    if (credentialIndex == allCredentialsForDomain.Count - 1)
                    {
                        Logging.DBG(exception, "AD cleanup " + netbiosDomain);
                        if (!domainsNotAvailableList.ContainsKey(netbiosDomain.ToLowerInvariant()))
                            domainsNotAvailableList.Add(netbiosDomain.ToLowerInvariant(), string.Empty);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Turns a dotted DNS name into DC= form: corp.lan becomes dc=corp,dc=lan. Null, empty or
        /// whitespace input gives an empty string.
        /// </summary>
        public static string ConvertDnsToAdsi(string dnsName)
        {
            if (!string.IsNullOrWhiteSpace(dnsName))
                return "dc=" + dnsName.Replace(".", ",dc=");
            return string.Empty;
        }

        /// <summary>
        /// The reverse direction for paths. After FixAdsiPath, it takes everything after the first
        /// dc= (found in any case) and replaces each ,dc= with a dot, so ou=x,dc=corp,dc=lan gives
        /// corp.lan. Unlike the search for the first dc=, the replace is case-sensitive. A path
        /// with no dc= is returned as FixAdsiPath left it.
        /// </summary>
        public static string GetDnsDomainFromAdsiPath(string adsiPath)
        {
            adsiPath = StringHelpers.FixAdsiPath(adsiPath);
            var dcIndex = adsiPath.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
            if (dcIndex < 0)
                return adsiPath;
            adsiPath = adsiPath.Substring(dcIndex + 3).Trim();
            return adsiPath.Replace(",dc=", ".");
        }

        /// <summary>
        /// Lists the domain's domain controllers by finding nTDSDSA objects under CN=Sites of the
        /// configuration partition and following each server object's ServerReference to its
        /// computer account. First, each credential binds to rootDSE until one reads
        /// configurationNamingContext. DCs are then filtered by the domain's allowed sites and by
        /// whether their computer account is in this domain. Errors are reported through error, and
        /// the returned list holds whatever was collected before a failure.
        /// </summary>
        public List<ActiveScanWindowsInfo> EnumerateDomainControllers(global::PrineMex.BL.ActiveDirectory.Domain myDomain, out string error)
        {
            var domainControllers = new List<ActiveScanWindowsInfo>();
            error = string.Empty;
            var configurationNamingContext = string.Empty;
            var attributes = new[] { "ADsPath" };
            var invalidCredentials = new List<ICredential>();
            Exception connectionException = null;
            try
            {
                var tsysDomainControllersCachedRow = _scanConfig.TsysDomainControllers.GetData(myDomain.NetbiosName.Trim());
                var dnsControllerDns = tsysDomainControllersCachedRow != null ? tsysDomainControllersCachedRow.DomainControllerDns : myDomain.DnsName.GetDnsDomainFromAdsiPath().Trim();
                var credentials = myDomain.credentials.Get(CredentialFamily.Active_Directory);
                var connected = false;
                var credentialIndex = 0;
                while (credentialIndex != credentials.Count)
                {
                    // The current credential is stored on myDomain. An empty user name becomes
                    // null, so the bind uses the process identity.
                    if (credentials[credentialIndex].Username == string.Empty)
                    {
                        myDomain.Username = null;
                        myDomain.Password = null;
                    }
                    else
                    {
                        myDomain.Username = credentials[credentialIndex].Username;
                        myDomain.Password = credentials[credentialIndex].Password;
                    }
                    try
                    {
                        using (var rootDse = new DirectoryEntry("LDAP://" + dnsControllerDns + "/rootDSE", myDomain.Username, myDomain.Password.SecureStringToString(), AuthenticationTypes.Secure))
                        {
                            configurationNamingContext = rootDse.Properties["configurationNamingContext"][0].ToString();
                        }
                        connected = true;
                        // The break leaves credentialIndex on the credential that worked. That
                        // index is used below for SetCorrectCredentialForDomain and the display
                        // name.
                        break;
                    }
                    catch (Exception exception)
                    {
                        // If the server is not operational or unavailable, the call stops at once:
                        // the error is logged to the database and an empty list is returned
                        // without trying the remaining credentials.
                        if (exception.Message.ToLower().Contains("is not operational") || exception.Message.ToLower().Contains("server is unavailable"))
                        {
                            DbLogging.LogToDB(ScanningErrorType.Active_Scanning, dnsControllerDns + " " + exception.Message, _scanConfig.ThisServer);
                            error = exception.Message;
                            return new List<ActiveScanWindowsInfo>();
                        }
                        // Rejected passwords are collected into one combined error message. Other
                        // failures are logged, and the next credential is tried.
                        if (exception.Message.ToLowerInvariant().Contains("unknown user name or bad password") || exception.Message.ToLowerInvariant().Contains("the user name or password is incorrect"))
                        {
                            if (!invalidCredentials.Contains(credentials[credentialIndex]))
                                invalidCredentials.Add(credentials[credentialIndex]);
                        }
                        else
                        {
                            Logging.Info(exception, "Exception during enumerate domain controllers");
                        }
                        credentialIndex++;
                    }
                }

                if (!connected)
                {
                    if (invalidCredentials.Count > 0)
                    {
                        // The listed names come from each credential's ToString through
                        // string.Join.
                        DbLogging.LogToDB(ScanningErrorType.Active_Scanning, dnsControllerDns + ": invalid credentials, scanned by " + string.Join(", ", invalidCredentials), _scanConfig.ThisServer);
                        error = "Invalid credentials, scanned by " + string.Join(", ", invalidCredentials);
                    }
                    return new List<ActiveScanWindowsInfo>();
                }

                _scanConfig.CredentialManager.SetCorrectCredentialForDomain(myDomain.NetbiosName, CredentialFamily.Active_Directory, credentials[credentialIndex].ID);
                var servers = new List<SearchResultEntry>();
                AuthType? connectionAuthType = AuthType.Anonymous;
                // connectionException and connectionAuthType are passed by ref. The search runs
                // only when the connection reports no exception; otherwise servers stays empty.
                using (var ldapConnection = new LsLdapConnection(myDomain, dnsControllerDns, null, credentials[credentialIndex].DisplayName, LogSection.TeamCity, ref connectionException, ref connectionAuthType, AuthType.Anonymous))
                {
                    if (connectionException == null)
                        servers = PerformPagedSearch(ldapConnection.Connection, "CN=Sites," + configurationNamingContext, "(objectClass=nTDSDSA)", attributes, myDomain.ADSIName, false);
                }

                if (servers?.Count > 0)
                {
                    var allowedSites = _scanConfig.GetAllowedSites(myDomain.NetbiosName);
                    foreach (var server in servers)
                    {
                        try
                        {
                            using (var serverEntry = new DirectoryEntry("LDAP://" + dnsControllerDns + "/" + server.DistinguishedName, myDomain.Username, myDomain.Password.SecureStringToString(), AuthenticationTypes.Secure))
                            {
                                // An nTDSDSA object sits under its server object, which sits under
                                // the Servers container of a site, so three Parent steps reach the
                                // site. Substring(3) strips the CN= prefix, so a DSA under
                                // CN=Server1,CN=Servers,CN=Main,CN=Sites gives the site Main.
                                var siteName = serverEntry.Parent.Parent.Parent.Name.Substring(3);
                                Logging.LogSection(LogSection.Active_Scanning, LogLevel.Debug, "Found DC " + server.DistinguishedName + " in site " + siteName);
                                // An empty allowed-sites list accepts every site; otherwise the
                                // site name must match one of the list, ignoring case.
                                if (allowedSites.Count > 0 && !allowedSites.Contains(siteName, StringComparer.OrdinalIgnoreCase))
                                {
                                    Logging.LogSection(LogSection.Active_Scanning, LogLevel.Debug, "Skipping " + server.DistinguishedName + ", site filtered");
                                    continue;
                                }
                                // The parent of the nTDSDSA is the server object, whose
                                // ServerReference names the DC's computer account.
                                using (var serverSettingsEntry = new DirectoryEntry(serverEntry.Parent.Path, myDomain.Username, myDomain.Password.SecureStringToString(), AuthenticationTypes.Secure))
                                {
                                    try
                                    {
                                        if (serverSettingsEntry.Properties["ServerReference"].Count == 0)
                                        {
                                            Logging.LogSection(LogSection.Active_Scanning, LogLevel.Debug, server.DistinguishedName + " No ServerReference value");
                                        }
                                        else
                                        {
                                            var serverReference = serverSettingsEntry.Properties["ServerReference"][0].ToString().Replace("/", "\\/");
                                            var dcIndex = serverReference.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
                                            // The DC= suffix of the reference must equal the
                                            // domain's ADSIName, ignoring case. Otherwise the DC
                                            // belongs to another domain and is skipped.
                                            if (dcIndex < 0 || !string.Equals(serverReference.Substring(dcIndex), myDomain.ADSIName, StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                Logging.LogSection(LogSection.Active_Scanning, LogLevel.Debug, server.DistinguishedName + " ServerReference " + serverReference + " not in domain " + myDomain.ADSIName);
                                                continue;
                                            }
                                            var fqdn = string.Empty;
                                            using (var computerEntry = new DirectoryEntry("LDAP://" + dnsControllerDns + "/" + serverReference, myDomain.Username, myDomain.Password.SecureStringToString(), AuthenticationTypes.Secure))
                                            {
                                                var orgUnit = string.Empty;
                                                // OU is everything after the first comma of the
                                                // computer entry's path, which drops the leading CN
                                                // component.
                                                var commaIndex = computerEntry.Path.IndexOf(',');
                                                if (commaIndex != -1)
                                                    orgUnit = computerEntry.Path.Substring(commaIndex + 1);
                                                // FQDN stays empty when dNSHostName is an empty
                                                // string. A missing value throws, and that is logged
                                                // as "No ServerReference value".
                                                if (computerEntry.Properties["Dnshostname"][0].ToString() != string.Empty)
                                                    fqdn = computerEntry.Properties["Dnshostname"][0].ToString();
                                                domainControllers.Add(new ActiveScanWindowsInfo
                                                {
                                                    Netbiosname = computerEntry.Properties["CN"][0].ToString(),
                                                    Domain = myDomain.NetbiosName,
                                                    FQDN = fqdn,
                                                    OU = orgUnit
                                                });
                                            }
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        Logging.LogSection(LogSection.Active_Scanning, LogLevel.Debug, exception, server.DistinguishedName + " No ServerReference value");
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            // Only a "server is not operational" message found after its first
                            // character is logged to the database and reported through error.
                            // Other failures are logged at info, and the next server is tried.
                            if (exception.Message.IndexOf("server is not operational", StringComparison.OrdinalIgnoreCase) > 0)
                            {
                                try
                                {
                                    DbLogging.LogToDB(ScanningErrorType.Active_Scanning, myDomain.DnsName + " " + server.DistinguishedName.Trim() + " " + exception.Message, _scanConfig.ThisServer);
                                    error = server.DistinguishedName.Trim() + " " + exception.Message;
                                }
                                catch (Exception logException)
                                {
                                    Logging.DBG(logException, "Enum domain controller log to db for domain: " + myDomain);
                                }
                            }
                            else
                            {
                                Logging.Info(exception, "Enum domain controller domain: " + myDomain);
                            }
                        }
                    }
                }
                else if (string.IsNullOrEmpty(error))
                {
                    // Runs when no servers were found and no error was set earlier. A connection
                    // exception other than a local error or an invalid credential reports "Access
                    // denied". Otherwise, including when the connection raised nothing, it reports
                    // "No credentials for this domain".
                    if (connectionException != null && connectionException.Message != null && !connectionException.Message.ToLowerInvariant().Contains("a local error occurred") && !connectionException.Message.ToLowerInvariant().Contains("credential is invalid"))
                        error = "Access denied";
                    else
                        error = "No credentials for this domain";
                }
            }
            catch (Exception exception)
            {
                // Unexpected failures report the connection's own exception when there was one,
                // and otherwise the exception caught here.
                if (connectionException == null)
                    connectionException = exception;
                DbLogging.LogToDB(ScanningErrorType.Active_Scanning, myDomain.DnsName + " " + connectionException.Message + "\r\n" + connectionException.StackTrace, _scanConfig.ThisServer);
                error = connectionException.Message;
            }
            return domainControllers;
        }

        /// <summary>
        /// Returns the dNSHostName of the asset's computer account, or an empty string for
        /// workgroup assets and for any failure. For each credential in turn, it resolves the
        /// domain with GetDnsDomainName and searches for the asset name plus "$". The first search
        /// that completes is recorded as the correct credential, even if it finds nothing. A
        /// missing account gives an empty string; an account without dNSHostName gives null.
        /// </summary>
        public string GetComputerFqdn(IAsset myAsset)
        {
            if (string.Equals(myAsset.Domain, "workgroup", StringComparison.InvariantCultureIgnoreCase))
                return string.Empty;

            var ldapPath = string.Empty;
            SearchResult searchResult = null;
            var credentialIndex = 0;
            try
            {
                var credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(myAsset.Domain).Get(CredentialFamily.Active_Directory);
                var username = string.Empty;
                var password = string.Empty;
                while (credentialIndex < credentials.Count)
                {
                    // Blank user names become null, so the bind uses the process identity.
                    if (string.IsNullOrWhiteSpace(credentials[credentialIndex].Username))
                    {
                        username = null;
                        password = null;
                    }
                    else
                    {
                        username = credentials[credentialIndex].Username;
                        password = credentials[credentialIndex].Password.SecureStringToString();
                    }
                    var dnsDomain = GetDnsDomainName(myAsset.Domain, username, password);
                    using (var entry = new DirectoryEntry("LDAP://" + dnsDomain, username, password, AuthenticationTypes.Secure))
                    using (var searcher = new DirectorySearcher(entry))
                    {
                        // Same filter escaping as in GetLdapPath, applied after uppercasing. The
                        // "$" is appended outside the escaping.
                        var safeAssetName = myAsset.AssetName.ToUpper().Replace("\\", "\\5c").Replace("(", "\\28").Replace(")", "\\29").Replace("*", "\\2a");
                        searcher.Filter = "(sAMAccountName=" + safeAssetName + "$)";
                        searcher.SearchScope = SearchScope.Subtree;
                        try
                        {
                            searchResult = searcher.FindOne();
                            _scanConfig.CredentialManager.SetCorrectCredentialForDomain(myAsset.Domain, CredentialFamily.Active_Directory, credentials[credentialIndex].ID);
                            break;
                        }
                        catch
                        {
                        }
                        // A failed search falls through to the next credential; the break above
                        // skips this increment.
                        credentialIndex++;
                    }
                }

                try
                {
                    if (searchResult != null)
                        ldapPath = searchResult.Path;
                }
                catch (Exception exception)
                {
                    Logging.DBG(exception, "Error getting LDAP name during get computer fqdn");
                }

                if (ldapPath == string.Empty)
                    return string.Empty;

                // Binds with the credential left over from the loop, which is the one whose search
                // succeeded whenever a path was found.
                using (var computerEntry = new DirectoryEntry(ldapPath, username, password, AuthenticationTypes.Secure))
                {
                    return (string)computerEntry.Properties["DNSHostname"].Value;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Fills CurrentDomain, CurrentDnsDomain, IsDomain and CurrentUser on the scan
        /// configuration for this machine. The DNS domain comes from Domain.GetComputerDomain,
        /// falling back to the domain name from the IP properties. The NetBIOS name comes from
        /// GetNetbiosDomainName, then Winapi, then the Winlogon DefaultDomainName registry value.
        /// The current user is looked up only when the machine is not in a domain; otherwise it
        /// stays empty.
        /// </summary>
        public void GetCurrentDomainInformation()
        {
            // Each domain name falls back to the next source only while it is still empty.
            string netbiosDomain;
            var dnsDomain = string.Empty;
            try
            {
                // If GetComputerDomain throws, dnsDomain stays empty and the NetBIOS name is set
                // empty, so both fallbacks below run.
                dnsDomain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain().ToString();
                netbiosDomain = GetNetbiosDomainName(dnsDomain);
            }
            catch
            {
                netbiosDomain = string.Empty;
            }
            if (netbiosDomain == string.Empty)
                netbiosDomain = Winapi.GetCurrentNetBiosDomainAPI();

            if (netbiosDomain == string.Empty)
            {
                try
                {
                    var localMachine = Registry.LocalMachine;
                    var subKey = localMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon");
                    if (subKey != null)
                    {
                        try
                        {
                            // If the value is missing, GetValue returns null and ToString throws,
                            // which resets the name to empty.
                            netbiosDomain = subKey.GetValue("DefaultDomainName").ToString();
                        }
                        catch
                        {
                            netbiosDomain = string.Empty;
                        }
                        subKey.Close();
                    }
                    localMachine.Close();
                }
                catch (Exception exception)
                {
                    Logging.Info(exception, "Error during get current domain information");
                    netbiosDomain = string.Empty;
                }
            }
            if (dnsDomain == string.Empty)
            {
                try
                {
                    // If this fails too, the DNS name stays empty.
                    dnsDomain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                }
                catch
                {
                }
            }
            var isInDomain = Winapi.IsInDomain();
            var currentUser = isInDomain ? string.Empty : GetCurrentUser();
            // The NetBIOS name is stored lowercased; the DNS name is stored as found.
            _scanConfig.CurrentDomain = netbiosDomain.ToLower();
            _scanConfig.CurrentDnsDomain = dnsDomain;
            _scanConfig.IsDomain = isInDomain;
            _scanConfig.CurrentUser = currentUser;
        }

        /// <summary>
        /// Finds the interactive user through three WMI queries, each tried only while no name has
        /// been found. They are the UserName of Win32_ComputerSystem, the owner of an explorer.exe
        /// process, and the account linked to a logon session of type 2 or 11. Every failure is
        /// swallowed. The result drops any domain part and adds a .\ prefix, so CORP\jo and jo both
        /// become .\jo; if nothing is found, the result is an empty string.
        /// </summary>
        private static string GetCurrentUser()
        {
            string userName = string.Empty;
            try
            {
                using (var searcher = new ManagementObjectSearcher(new ObjectQuery("Select UserName from Win32_ComputerSystem")))
                    foreach (var managementBaseObject in searcher.Get())
                    {
                        // A null name or the __vmware_user__ account leaves the name empty, so the
                        // next source is tried. Only the first row is read either way.
                        if (managementBaseObject?["Username"] == null || managementBaseObject["Username"].ToString().ToLowerInvariant().Contains("__vmware_user__"))
                            break;
                        userName = managementBaseObject["UserName"].ToString();
                        break;
                    }
            }
            catch
            {
                userName = string.Empty;
            }

            if (string.IsNullOrWhiteSpace(userName))
            {
                try
                {
                    using (var searcher = new ManagementObjectSearcher(new ObjectQuery("Select handle from win32_process where name ='explorer.exe'")))
                    {
                        foreach (ManagementObject process in searcher.Get())
                        {
                            // GetOwner fills the array in place, with the user name at index 0.
                            // With several explorer.exe processes, the owner of the last one wins.
                            var args = new string[2];
                            process.InvokeMethod("GetOwner", args);
                            userName = args[0] ?? string.Empty;
                        }
                    }
                }
                catch
                {
                    userName = string.Empty;
                }
            }

            if (string.IsNullOrWhiteSpace(userName))
            {
                try
                {
                    using (var searcher = new ManagementObjectSearcher(new ObjectQuery("Select LogonID from Win32_LogonSession Where LogonType = 2 or LogonType = 11")))
                    {
                        foreach (ManagementBaseObject user in searcher.Get())
                        {
                            using (var mgmntSearcherForWin32LoggedInUser = new ManagementObjectSearcher("Associators of {Win32_LogonSession.LogonId=" + user["LogonId"] + "} Where AssocClass=Win32_LoggedOnUser Role=Dependent"))
                            {
                                mgmntSearcherForWin32LoggedInUser.Options.ReturnImmediately = true;
                                mgmntSearcherForWin32LoggedInUser.Options.Rewindable = false;
                                // With several sessions or accounts, the caption of the last one
                                // enumerated is kept.
                                foreach (ManagementObject mgmntobj in mgmntSearcherForWin32LoggedInUser.Get())
                                    userName = mgmntobj["caption"].ToString();
                            }
                        }
                    }
                }
                catch
                {
                    userName = string.Empty;
                }
            }

            try
            {
                if (string.IsNullOrWhiteSpace(userName))
                    return string.Empty;
                // The substring starts at the backslash and keeps it, so only the dot is added in
                // front: CORP\jo gives .\jo.
                return userName.Contains("\\")
                    ? "." + userName.Substring(userName.IndexOf("\\", StringComparison.Ordinal))
                    : ".\\" + userName;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the host name with the IP domain name appended, unless the host name already
        /// contains it; for example, pc1 and corp.lan give pc1.corp.lan. An empty domain name is
        /// contained in every string, so in that case the bare host name is returned.
        /// </summary>
        public string GetFqdn()
        {
            var domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            var hostName = global::System.Net.Dns.GetHostName();
            if (!hostName.Contains(domainName))
                return hostName + "." + domainName;
            return hostName;
        }

        /// <summary>
        /// Runs a subtree search with LDAP v3, a three-minute timeout, 500 entries per page and the
        /// DomainScope option, following the page cookie until the server returns an empty one. For
        /// example, 1,200 matches arrive as pages of 500, 500 and 200. With checkDomain, an entry
        /// is kept only if its DN from the first dc= onward equals adsiDomainName, ignoring case.
        /// CN=A,DC=corp,DC=lan passes for dc=corp,dc=lan, but CN=B,DC=child,DC=corp,DC=lan does
        /// not.
        /// </summary>
        public List<SearchResultEntry> PerformPagedSearch(LdapConnection connection, string baseDN, string filter, string[] attributes, string adsiDomainName, bool checkDomain)
        {
            // These settings change the passed connection itself and stay on it after the call.
            connection.SessionOptions.ProtocolVersion = 3;
            connection.Timeout = new TimeSpan(0, 3, 0);
            var searchResultEntryList = new List<SearchResultEntry>();
            var searchRequest = new SearchRequest(baseDN, filter, System.DirectoryServices.Protocols.SearchScope.Subtree, attributes)
            {
                Scope = System.DirectoryServices.Protocols.SearchScope.Subtree
            };
            var pageResultRequestControl = new PageResultRequestControl(500);
            searchRequest.Controls.Add(pageResultRequestControl);
            searchRequest.Controls.Add(new SearchOptionsControl(SearchOption.DomainScope));
            try
            {
                do
                {
                    var response = connection.SendRequest(searchRequest) as SearchResponse;
                    // The cookie from the first page-result control is copied onto the request, so
                    // the next send asks for the following page.
                    foreach (var control in response.Controls.OfType<PageResultResponseControl>())
                    {
                        pageResultRequestControl.Cookie = control.Cookie;
                        break;
                    }
                    foreach (SearchResultEntry entry in response.Entries)
                    {
                        if (checkDomain)
                        {
                            var dcIndex = entry.DistinguishedName.IndexOf("dc=", StringComparison.OrdinalIgnoreCase);
                            if (dcIndex >= 0 && string.Equals(entry.DistinguishedName.Substring(dcIndex), adsiDomainName, StringComparison.InvariantCultureIgnoreCase))
                                searchResultEntryList.Add(entry);
                        }
                        else
                            searchResultEntryList.Add(entry);
                    }
                } while (pageResultRequestControl.Cookie.Length != 0);
            }
            catch (Exception exception)
            {
                // Failures are logged to the database, and the entries gathered from earlier pages
                // are still returned.
                DbLogging.LogToDB(ScanningErrorType.Ldap_Search, "Path: " + baseDN + " Domain: " + adsiDomainName + " " + exception.Message, _scanConfig.ThisServer);
            }
            return searchResultEntryList;
        }

        /// <summary>
        /// Returns true only when an account with this sAMAccountName is found and bit 2 of its
        /// userAccountControl, the account-disabled flag, is set. For example, 514 &amp; 2 = 2
        /// gives true, while 512 &amp; 2 = 0 gives false. No controller, no match, failed
        /// credentials or any exception all give false. GetDomainControllerDns may add the domain
        /// to domainsNotAvailableList. Credentials are tried in order until one search completes,
        /// and that one is recorded as correct.
        /// </summary>
        public bool ObjectDisabledInAD(string name, string domain, Hashtable domainsNotAvailableList)
        {
            var credentialIndex = 0;
            var searched = false;
            try
            {
                var serverForDomain = GetDomainControllerDns(domain, domainsNotAvailableList);
                if (serverForDomain == string.Empty)
                    return false;
                var allCredentialsForDomain = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain).Get(CredentialFamily.Active_Directory);
                while (!searched && credentialIndex < allCredentialsForDomain.Count)
                {
                    string password;
                    string username;
                    // An empty user name binds as the process identity.
                    if (allCredentialsForDomain[credentialIndex].Username == string.Empty)
                    {
                        username = null;
                        password = null;
                    }
                    else
                    {
                        username = allCredentialsForDomain[credentialIndex].Username;
                        password = allCredentialsForDomain[credentialIndex].Password.SecureStringToString();
                    }
                    try
                    {
                        using (var entry = new DirectoryEntry("LDAP://" + serverForDomain, username, password, AuthenticationTypes.Secure))
                        using (var searcher = new DirectorySearcher(entry))
                        {
                            // Escaped as in GetLdapPath, then uppercased with the invariant
                            // culture.
                            var safeSearchString = name.Replace("\\", "\\5c").Replace("(", "\\28").Replace(")", "\\29").Replace("*", "\\2a");
                            searcher.Filter = "(sAMAccountName=" + safeSearchString.ToUpperInvariant() + ")";
                            searcher.SearchScope = SearchScope.Subtree;
                            var result = searcher.FindOne();
                            // searched ends the while loop after this credential, whatever the
                            // result.
                            searched = true;
                            _scanConfig.CredentialManager.SetCorrectCredentialForDomain(domain, CredentialFamily.Active_Directory, allCredentialsForDomain[credentialIndex].ID);

                            try
                            {
                                // Inside the while loop, continue goes back to the test. searched is
                                // now true, so the loop ends and the method returns false.
                                if (result == null)
                                    continue;
                                if (result.Properties["userAccountControl"].Count > 0 && (int.Parse(result.Properties["userAccountControl"][0].ToString()) & 2) != 0)
                                    return true;
                            }
                            catch (Exception exception)
                            {
                                Logging.DBG(exception, "Error getting UAC during object disabled in AD");
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // A bind or search failure moves on to the next credential; only the last
                        // failure is logged.
                        credentialIndex++;
                        if (credentialIndex == allCredentialsForDomain.Count)
                            Logging.Info(exception, "Error getting credential during object disabled in ad " + domain + "\\" + name);
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Info(exception, "Error during object disabled in ad " + domain + "\\" + name);
            }
            return false;
        }

        /// <summary>
        /// Returns false only when a search completes and finds no account with this
        /// sAMAccountName. Every other outcome returns true, including an unresolved controller,
        /// all credentials failing, or an exception, so a doubtful lookup counts as existing. The
        /// credential loop and the marking of the correct credential work as in ObjectDisabledInAD.
        /// </summary>
        public bool ObjectExistsInAD(string name, string domain, Hashtable domainsNotAvailableList)
        {
            var credentialIndex = 0;
            var searched = false;
            try
            {
                var serverForDomain = GetDomainControllerDns(domain, domainsNotAvailableList);
                if (!string.IsNullOrWhiteSpace(serverForDomain))
                {
                    var allCredentialsForDomain = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain).Get(CredentialFamily.Active_Directory);
                    while (!searched && credentialIndex != allCredentialsForDomain.Count)
                    {
                        string password;
                        string username;
                        if (string.IsNullOrWhiteSpace(allCredentialsForDomain[credentialIndex].Username))
                        {
                            username = null;
                            password = null;
                        }
                        else
                        {
                            username = allCredentialsForDomain[credentialIndex].Username;
                            password = allCredentialsForDomain[credentialIndex].Password.SecureStringToString();
                        }

                        try
                        {
                            using (var entry = new DirectoryEntry("LDAP://" + serverForDomain, username, password, AuthenticationTypes.Secure))
                            using (var searcher = new DirectorySearcher(entry))
                            {
                                var safeSearchString = name.Replace("\\", "\\5c").Replace("(", "\\28").Replace(")", "\\29").Replace("*", "\\2a");
                                // Escaped as in GetLdapPath, then uppercased with the current
                                // culture.
                                searcher.Filter = "(sAMAccountName=" + safeSearchString.ToUpper() + ")";
                                searcher.SearchScope = SearchScope.Subtree;
                                var result = searcher.FindOne();
                                searched = true;
                                _scanConfig.CredentialManager.SetCorrectCredentialForDomain(domain, CredentialFamily.Active_Directory, allCredentialsForDomain[credentialIndex].ID);

                                try
                                {
                                    return result != null;
                                }
                                catch (Exception exception)
                                {
                                    Logging.DBG(exception, "Error returning AD result during object exists in AD");
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            credentialIndex++;
                            if (credentialIndex == allCredentialsForDomain.Count)
                                Logging.Info(exception, "Error looking up samaccountname during exists in AD " + domain + "\\" + name);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logging.Info(exception, "Exists in AD " + domain + "\\" + name);
            }
            return true;
        }

        /// <summary>
        /// Collects domain data used when creating user objects. This is the domain controllers
        /// under OU=Domain Controllers of the path, each as a name and a writable flag, and the
        /// minimum and maximum password ages in days. Values are stored under the descriptions of
        /// ExtraAdUserParameter members. The DomainControllers entry is added even when the search
        /// finds nothing, while the ages are added only when present. The connection exception is
        /// not checked; a failing search logs through PerformPagedSearch and adds nothing.
        /// </summary>
        private Dictionary<string, object> GetExtraAdData(string orgUnitLdapPath, string domainController, global::PrineMex.BL.ActiveDirectory.Domain domain, NetworkCredential credential, string contextUsername, AuthType authType)
        {   
            Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, "Fetching extra AD data from domain controller " + domainController + ".");
            var activeDirectoryData = new Dictionary<string, object>();
            Exception exception = null;
            AuthType? connectionAuthType = authType;

            using (var ldapConnection = new LsLdapConnection(null, domainController, credential, contextUsername, LogSection.TeamCity, ref exception, ref connectionAuthType, authType))
            {
                Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, "Fetching domain controllers.");
                var domainControllers = PerformPagedSearch(ldapConnection.Connection, "ou=Domain Controllers," + orgUnitLdapPath, "(objectCategory=computer)", new[] { "cn", "sAMAccountName", "msDS-isRODC" }, domain.ADSIName, true);
                var foundDomainControllers = new List<Tuple<string, bool>>();
                var logOutput = new List<string>();
                foreach (var item in domainControllers)
                {
                    // A DC counts as writable unless msDS-IsRodc is present and parses as true.
                    // TRUE gives read-only; FALSE or an unparsable value gives writable.
                    var isWriteable = !item.Attributes.Contains("msDS-IsRodc") || !bool.TryParse(item.Attributes["msDS-IsRodc"][0].ToString(), out var isRodc) || !isRodc;
                    // The name is the first RDN value: CN=DC1,OU=Domain Controllers,... gives DC1,
                    // by skipping the three-character CN= and stopping at the first comma.
                    var name = item.DistinguishedName.Substring(3, item.DistinguishedName.IndexOf(',') - 3);
                    foundDomainControllers.Add(new Tuple<string, bool>(name, isWriteable));
                    logOutput.Add(name + ": " + (isWriteable ? "writable" : "read only"));
                }
                activeDirectoryData.Add(EnumHelper.GetDescription(ExtraAdUserParameter.DomainControllers), foundDomainControllers);
                Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Found {foundDomainControllers.Count} domain controllers. " + string.Join(", ", logOutput));

                Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, "Fetching password age restrictions.");
                var passwordAgeRestrictions = PerformPagedSearch(ldapConnection.Connection, orgUnitLdapPath, "(&(objectCategory=domain)(minPwdAge=*)(maxPwdAge=*))",
                    new[] { "cn", "sAMAccountName", "minPwdAge", "maxPwdAge" }, domain.ADSIName, true);
                if (passwordAgeRestrictions.Count > 0)
                {
                    if (passwordAgeRestrictions[0].Attributes.Contains("minpwdage"))
                    {
                        var minPwdAge = long.Parse(passwordAgeRestrictions[0].Attributes["minpwdage"][0].ToString());
                        // AD stores these ages as negative counts of 100-nanosecond intervals.
                        // Dividing by -864000000000, the number of intervals per day, gives whole
                        // days, so -36288000000000 becomes 42. A zero age stays 0, and partial
                        // days are truncated.
                        activeDirectoryData.Add(EnumHelper.GetDescription(ExtraAdUserParameter.MinimumPasswordAge), minPwdAge == 0 ? 0 : (int)(minPwdAge / -864000000000));
                        Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, "Successfully fetched minimum password age.");
                    }
                    if (passwordAgeRestrictions[0].Attributes.Contains("maxpwdage"))
                    {
                        var maxPwdAge = long.Parse(passwordAgeRestrictions[0].Attributes["maxpwdage"][0].ToString());
                        activeDirectoryData.Add(EnumHelper.GetDescription(ExtraAdUserParameter.MaximumPasswordAge), maxPwdAge == 0 ? 0 : (int)(maxPwdAge / -864000000000));
                        Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, "Successfully fetched maximum password age.");
                    }
                }
            }
            return activeDirectoryData;
        }

        /// <summary>
        /// Because AD keeps lastLogon separately on each domain controller, every listed controller
        /// except excludedController is searched. The values are merged into a map from DN to a
        /// list holding one value per controller that returned one. Example: if DC1 reports 100 and
        /// DC2 reports 250 for the same DN, the list is [100, 250]. The writable flag is not used
        /// here.
        /// </summary>
        private Dictionary<string, List<long>> GetLastLogons(string ldapPath, List<Tuple<string, bool>> domainControllers, string netbiosName, string excludedController)
        {
            Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, "Fetching last logons for users in " + ldapPath + ".");
            var logons = new Dictionary<string, List<long>>();
            foreach (var controller in domainControllers)
            {
                if (controller.Item1 != excludedController)
                {
                    // The log shows the whole tuple: the controller name and its writable flag.
                    Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"Fetching last logons for domain controller {controller}.");
                    var logonsForController = GetLastLogons(ldapPath, controller.Item1, netbiosName);
                    Logging.LogSection(LogSection.TeamCity, LogLevel.Debug, $"{logonsForController.Count} user logons found.");
                    foreach (var logon in logonsForController)
                    {
                        try
                        {
                            if (logons.ContainsKey(logon.Key))
                                logons[logon.Key].Add(logon.Value);
                            else
                                logons.Add(logon.Key, new List<long> { logon.Value });
                        }
                        catch (Exception exception)
                        {
                            Logging.LogSection(LogSection.TeamCity, LogLevel.Warn, exception, $"Error adding logon value {logon.Value} to dictionary.");
                        }
                    }
                }
            }

            return logons;
        }

        /// <summary>
        /// Searches one domain controller for users under ldapPath and maps each DN to its
        /// lastLogon value. The controller name is passed both as the Domain's DnsName and as the
        /// server argument of LsLdapConnection, along with the domain's Active Directory
        /// credentials. Entries without lastLogon are skipped, and values that fail to parse are
        /// logged and skipped. A DN seen twice keeps the larger value.
        /// </summary>
        private Dictionary<string, long> GetLastLogons(string ldapPath, string domainController, string netbiosName)
        {
            var logons = new Dictionary<string, long>();
            var domain = new global::PrineMex.BL.ActiveDirectory.Domain()
            {
                DnsName = domainController,
                NetbiosName = netbiosName.Trim(),
                ADSIName = ldapPath.GetDnsDomainFromAdsiPath().Trim().ConvertDnsToAdsi().ToLower()
            };
            var credentials = _scanConfig.CredentialManager.GetAllCredentialsForDomain(domain.NetbiosName).Get(CredentialFamily.Active_Directory);
            var newCreds = new List<ICredential>();
            var error = string.Empty;
            var credential = new NetworkCredential();
            var contextUsername = string.Empty;
            // When the connection is null, the search is skipped and an empty map is returned.
            using (var connect = new LsLdapConnection(domain, netbiosName, domainController, credentials, newCreds, _scanConfig, LogSection.TeamCity, ScanningErrorType.Scan_Scheduled_User, ref error, ref credential, ref contextUsername, false, AuthType.Anonymous))
                if (connect.Connection != null)
                    foreach (var entry in PerformPagedSearch(connect.Connection, ldapPath, "(&(objectCategory=person)(objectSid=*)(!samAccountType:1.2.840.113556.1.4.804:=3))",
                    new[] { "cn", "sAMAccountName", "lastLogon" }, domain.ADSIName, true))
                    {
                        var lastLogonString = entry.Attributes.Contains("lastLogon") ? entry.Attributes["lastLogon"][0].ToString() : null;
                        if (lastLogonString != null)
                        { 
                            try
                            {
                                var lastLogon = long.Parse(lastLogonString);
                                // For a DN seen twice, the larger value is kept, which is the
                                // later logon.
                                if (logons.ContainsKey(entry.DistinguishedName))
                                {
                                    if (lastLogon > logons[entry.DistinguishedName])
                                    {
                                        logons[entry.DistinguishedName] = lastLogon;
                                    }
                                }
                                else
                                {
                                    logons.Add(entry.DistinguishedName, lastLogon);
                                }
                            }
                            catch (Exception exception)
                            {
                                Logging.LogSection(LogSection.TeamCity, LogLevel.Warn, exception, $"Trying to add logon {lastLogonString} with user {entry.DistinguishedName}.");
                            }
                        }
                    }
            return logons;
        }
    }
    
}
