/*
 * Collects SCCM site and asset inventory from a remote server over WMI (System.Management), and
 * checks whether a credential can open a WMI connection. Scan and RescanAsset both build an
 * SccmScanResult and pass it to ScanTarget. ScanTarget tries each credential in turn, reads the
 * management point from root\SMS and picks the site namespaces. For each site it fills a
 * per-namespace dictionary of assets keyed by ResourceId. LoadAssets must run first because it
 * creates the dictionary entries; the later Load* methods only enrich entries already present.
 * Every WMI value is read through GetProperty, which turns missing values and type mismatches into
 * defaults, and scan problems are kept as strings in ScanningTargetErrors or written to the
 * scanning log.
 */
using PrineMex.Domain;
using PrineMex.Domain.Sccm;
using PrineMex.ISA;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace PrineMex.SA
{
    public class SccmServiceAgent : ISccmServiceAgent
    {
        /// <summary>
        /// WQL query for the management-point role entry; GetSiteServer runs it against root\SMS
        /// and uses only the first returned row.
        /// </summary>
        private static readonly ObjectQuery ServerQuery = new ObjectQuery("SELECT * from SMS_SCI_SysResUse WHERE (RoleName = 'SMS Management Point' ) AND (NALType = 'Windows NT Server')");
        /// <summary>
        /// Each octet alternative accepts 0 to 255: 25[0-5] covers 250–255, 2[0-4][0-9] covers
        /// 200–249 and 1?[0-9]?[0-9] covers 0–199, so an octet such as 256 cannot form a full
        /// match. The \b anchors stop a match from starting or ending inside a longer run of
        /// digits.
        /// </summary>
        private static readonly Regex IpAddressPattern = new Regex(@"\b(?:(?:25[0-5]|2[0-4][0-9]|1?[0-9]?[0-9])\.){3}(?:25[0-5]|2[0-4][0-9]|1?[0-9]?[0-9])\b", RegexOptions.Compiled);
        /// <summary>
        /// Maps SMS_Site Status codes 0–5 to display text; ReadSite falls back to "Unknown" for any
        /// code not in this table, for example 7.
        /// </summary>
        private static readonly IDictionary<uint, string> SiteStatusNames = new Dictionary<uint, string> { { 0, "Unknown" }, { 1, "Rollover in progress" }, { 2, "Site client installation in progress" }, { 3, "Site client installed" }, { 4, "Upgrading site client" }, { 5, "Site client upgraded" } };

        /// <summary>
        /// Write logging
        /// </summary>
        /// <param name="targetName"></param>
        /// <param name="ex"></param>
        /// <param name="logLevel"></param>
        private static void LogMessage(string targetName, Exception ex = null, LogLevel logLevel = LogLevel.Debug)
        {
            // targetName is passed as the log text itself, so callers put their whole message in
            // it.
            Logging.LogSection(LogSection.Scanning, logLevel, ex, targetName);
        }

        /// <summary>
        /// Manually scans a specific server for target Sccm site code and asset resource id.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="siteCode"></param>
        /// <param name="resourceId"></param>
        /// <param name="credentials"></param>
        /// <returns></returns>
        public SccmScanResult RescanAsset(string target, string siteCode, long resourceId, List<SystemCredential> credentials)
        {
            // Seeding the site with the requested code lets ScanTarget's lookup by targetSccmSite
            // find it, so SMS_Site is not queried and the site keeps only its code unless the scan
            // fills more.
            var result = new SccmScanResult { SccmServer = new SccmServer { ServerName = target } };
            result.SccmServer.SccmSites.Add(new SccmSite { Code = siteCode });
            // With a site code, the namespace list is just that code, and a nonzero resourceId
            // adds "WHERE ResourceId = n" to every inventory query, so only one asset is read. The
            // object that ScanTarget filled is returned.
            ScanTarget(result, target, credentials, siteCode, resourceId);
            return result;
        }

        /// <summary>
        /// Scans a specific server for sccm details.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="credentials"></param>
        /// <returns></returns>
        public SccmScanResult Scan(string target, List<SystemCredential> credentials)
        {
            // No site code and resourceId 0: ScanTarget enumerates every site namespace on the
            // server and reads all assets in each.
            var result = new SccmScanResult { SccmServer = new SccmServer { ServerName = target } };
            return ScanTarget(result, target, credentials);
        }

        /// <summary>
        /// Validates target and credentials.
        /// </summary>
        /// <param name="targetName"></param>
        /// <param name="credential"></param>
        /// <returns></returns>
        public CredentialCheckResult IsValidCredential(string targetName, SystemCredential credential)
        {
            // Only the connection to \\target\root is tested and no SCCM namespace is queried, so
            // a credential that passes here can still fail later in ScanTarget. Unlike ScanTarget,
            // there is no check for an empty username or password first.
            try
            {
                var options = BuildConnectionOptions(credential);
                var managementScope = new ManagementScope($@"\\{targetName}\root", options);
                managementScope.Connect();
                return CredentialCheckResult.WorkingCredentials;
            }
            catch (Exception Ex)
            {
                // The result is chosen by matching text in the exception message: "Access denied"
                // gives CredentialAPIFailedError, "Invalid namespace" gives
                // EndpointFailedSchemaError, and any other message gives
                // EndpointFailedGenericError.
                if (Ex.Message.Contains("Access denied"))
                {
                    return CredentialCheckResult.CredentialAPIFailedError;
                }
                else if (Ex.Message.Contains("Invalid namespace"))
                {
                    return CredentialCheckResult.EndpointFailedSchemaError;
                }
                else
                {
                    return CredentialCheckResult.EndpointFailedGenericError;
                }
            }
        }

        /// <summary>
        /// Scans the target server using the first working credentials.
        /// </summary>
        /// <param name="scanResult"></param>
        /// <param name="smsManagementPointNetworkPath"></param>
        /// <param name="credentials"></param>
        /// <param name="targetSccmSite">Site code to scan; when empty all sites of the server are scanned.</param>
        /// <param name="resourceId">Resource id to scan; when 0 all assets are scanned.</param>
        /// <returns></returns>
        private SccmScanResult ScanTarget(SccmScanResult scanResult, string smsManagementPointNetworkPath, List<SystemCredential> credentials, string targetSccmSite = null, long resourceId = 0)
        {
            // Holds the assets of the namespace being scanned; a new dictionary is made for each
            // site, so assets from different sites never mix.
            Dictionary<long, SccmAsset> allAssets;

            // Both precondition checks return the result with one error entry and no connection
            // attempt. credentials must be non-null, since Count is read directly.
            if (string.IsNullOrWhiteSpace(smsManagementPointNetworkPath))
            {
                var missingDataMessage = "Missing ScanTarget.";
                LogMessage(ex: null, targetName: missingDataMessage, logLevel: LogLevel.Debug);
                scanResult.ScanningTargetErrors.Add("Canceled scanning because target is missing.");
                return scanResult;
            }

            if (credentials.Count == 0)
            {
                var missingDataMessage = "No credentials were found for Sccm server.";
                LogMessage(ex: null, targetName: missingDataMessage, logLevel: LogLevel.Debug);
                scanResult.ScanningTargetErrors.Add("Canceled scanning because no credentials were assigned to the Sccm endpoint");
                return scanResult;
            }

            // Set only after a credential gets through the management-point and namespace steps.
            // It stays false when every credential was skipped or failed, and then the final error
            // entry is added.
            bool foundConnectedCredentials = false;
            foreach (var credential in credentials)
            {
                // Credentials with an empty username or password are skipped silently: no log
                // line, and they don't count as failures.
                if (!string.IsNullOrEmpty(credential.Username) && !string.IsNullOrEmpty(credential.Password))
                {
                    LogMessage($"Attempting to connect to endpoint {smsManagementPointNetworkPath} with alias {credential.Name}, username {credential.Username}...", null, LogLevel.Debug);
                    // This outer try covers connection setup, so an exception from
                    // BuildConnectionOptions, GetSiteServer or listing namespaces moves on to the
                    // next credential.
                    try
                    {
                        var options = BuildConnectionOptions(credential);

                        LogMessage($"Getting connection from management server {smsManagementPointNetworkPath}...", null, LogLevel.Debug);
                        // A null result (no management point row) leaves Domain and the caller's
                        // ServerName untouched; otherwise ServerName is replaced by the row's
                        // NetworkOSPath value.
                        var roles = GetSiteServer(new ManagementScope($@"\\{smsManagementPointNetworkPath}\root\SMS", options));
                        if (roles != null)
                        {
                            scanResult.SccmServer.Domain = roles.Domain;
                            scanResult.SccmServer.ServerName = roles.ServerName;
                        }

                        LogMessage($"Getting namespaces from management server {smsManagementPointNetworkPath}...", null, LogLevel.Debug);
                        List<string> namespaces;
                        if (!string.IsNullOrWhiteSpace(targetSccmSite))
                        {
                            // A given site code is used directly as the namespace name under root,
                            // without checking that it exists.
                            namespaces = new List<string>(1) { targetSccmSite };
                        }
                        else
                        {
                            // ToList forces the lazy EnumerateSiteCodes query to run here, inside
                            // the outer try, so a connection failure with this credential is
                            // caught there and the next credential is tried.
                            namespaces = EnumerateSiteCodes(new ManagementScope($@"\\{smsManagementPointNetworkPath}\root", options)).ToList();
                        }

                        // This inner try covers the site scans. An exception here is logged, but
                        // the credential still counts as connected and the loop stops, so no other
                        // credential is tried and the remaining namespaces are not scanned.
                        try
                        {
                            foreach (var space in namespaces)
                            {
                                LogMessage($"Searching namespace {space}...", null, LogLevel.Debug);
                                var scope = new ManagementScope($@"\\{smsManagementPointNetworkPath}\root\{space}", options);

                                // In a rescan, the seeded site matches targetSccmSite and is
                                // reused. Otherwise SMS_Site is queried, and at most one site per
                                // namespace is added because of the break below.
                                var site = scanResult.SccmServer.SccmSites.FirstOrDefault(s => s.Code.EqualsIgnoreCase(targetSccmSite));
                                if (site == null)
                                {
                                    // Escapes backslashes and single quotes for the WQL string
                                    // literal, so the query text stays well formed; for example,
                                    // namespace AB'C becomes AB\'C.
                                    var siteCode = space.Replace("\\", "\\\\").Replace("'", "\\'");
                                    using (var searcher = CreateSearcher(scope, $"SELECT * FROM SMS_Site WHERE SiteCode = '{siteCode}'"))
                                    {
                                        foreach (var baseObj in searcher.Get())
                                        {
                                            site = ReadSite((ManagementObject)baseObj);
                                            scanResult.SccmServer.SccmSites.Add(site);
                                            break;
                                        }
                                    }
                                }

                                // Namespaces without a matching SMS_Site row are skipped without
                                // adding an error entry.
                                if (site != null)
                                {
                                    LogMessage($"Search space {space} site found.", null, LogLevel.Debug);

                                    allAssets = new Dictionary<long, SccmAsset>();
                                    // SMS_R_System decides which assets exist; every later query
                                    // only fills fields of these entries, and rows for other ids
                                    // are ignored.
                                    LoadAssets(FormatQuery("SELECT * FROM SMS_R_System {0}", resourceId), scope, resourceId, allAssets);
                                    // When no system rows come back, the hardware, software and
                                    // network queries are not run and the site gets no assets.
                                    if (allAssets.Count > 0)
                                    {
                                        LogMessage($"Search space {space} part 1, Searching costumers...", null, LogLevel.Debug);
                                        LoadComputerSystem(scope, resourceId, allAssets);

                                        LogMessage($"Search space {space} part 2, Searching costumers...", null, LogLevel.Debug);
                                        LoadPhysicalMemory(scope, resourceId, allAssets);

                                        LogMessage($"Search space {space} part 3, Searching costumers...", null, LogLevel.Debug);
                                        LoadBiosInfo(scope, resourceId, allAssets);

                                        LogMessage($"Search space {space} part 4, Searching costumers...", null, LogLevel.Debug);
                                        LoadOperatingSystem(scope, resourceId, allAssets);

                                        LogMessage($"Search space {space} part 5, Searching costumers...", null, LogLevel.Debug);
                                        LoadProcessors(scope, resourceId, allAssets);

                                        // Runs after computer system, memory, BIOS, OS and
                                        // processor data are loaded, so DetermineAssetType sees
                                        // those fields; software and network data are not loaded
                                        // yet at this point.
                                        DetermineAssetTypes(allAssets);

                                        LogMessage($"Search space {space} part 6, Searching costumers...", null, LogLevel.Debug);
                                        // The 32-bit class is read first, then the 64-bit class
                                        // through the default isXSoftware; both append to the same
                                        // SccmSoftwares list of each asset.
                                        LoadSoftware(scope, allAssets, resourceId, isXSoftware: false);
                                        LoadSoftware(scope, allAssets, resourceId);

                                        LogMessage($"Search space {space} part 7, Searching costumers...", null, LogLevel.Debug);
                                        // Adapters must be loaded before the loop below, which
                                        // derives each asset's address through GetIpAddress.
                                        LoadNetworkAdapters(scope, resourceId, allAssets);
                                        // A failure for one asset is logged and that asset is
                                        // still added; IpNumeric is computed only when an address
                                        // was found.
                                        foreach (var asset in allAssets.Values)
                                        {
                                            try
                                            {
                                                asset.IpAddress = asset.GetIpAddress();
                                                if (!string.IsNullOrWhiteSpace(asset.IpAddress))
                                                {
                                                    asset.IpNumeric = IpTools.IPtoIPnumeric(asset.IpAddress);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, "Some information could not be collected from asset " + asset.FullDomainName + "...");
                                            }
                                        }

                                        // Assets are attached to the site only after every load
                                        // for this namespace has run, including loads that failed
                                        // and were logged.
                                        site.SccmAssets.AddRange(allAssets.Values);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logged at Verbose level only; nothing is added to
                            // ScanningTargetErrors for a failed site scan.
                            Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error getting the sccm sites of server {smsManagementPointNetworkPath}...");
                        }

                        // Reached even when the inner try caught an error, so a successful
                        // connection ends the credential loop.
                        foundConnectedCredentials = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        // A connection failure only logs and falls through to the next credential
                        // in the list.
                        Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error scanning Sccm server {smsManagementPointNetworkPath} using credentials {credential.Name}, {credential.Username}...");
                    }
                }
            }

            if (!foundConnectedCredentials)
            {
                scanResult.ScanningTargetErrors.Add($@"Unable to scan Sccm server {smsManagementPointNetworkPath} using any of the provided credentials.");
            }

            return scanResult;
        }
        /// <summary>
        /// Creates a ManagementObjectSearcher for the given query.
        /// </summary>
        /// <param name="scope">The scope in which to perform the search.</param>
        /// <param name="query">The search query to execute.</param>
        /// <returns>A ManagementObjectSearcher.</returns>
        private static ManagementObjectSearcher CreateSearcher(ManagementScope scope, string query)
        {
            // EnumerateDeep includes instances of derived classes, and BlockSize 10 fetches
            // objects in blocks of ten. The 20-minute Timeout bounds each WMI operation. With
            // ReturnImmediately, Get returns before all results are in, so results and errors
            // arrive while the caller's foreach enumerates.
            return new ManagementObjectSearcher(scope, new ObjectQuery(query))
            {
                Options = new EnumerationOptions
                {
                    ReturnImmediately = true,
                    EnumerateDeep = true,
                    DirectRead = true,
                    BlockSize = 10,
                    Timeout = TimeSpan.FromMinutes(20)
                }
            };
        }

        /// <summary>
        /// Helper method to read/process searched resource's data.
        /// </summary>
        /// <param name="selectQuery"></param>
        /// <param name="scope"></param>
        /// <param name="resourceId"></param>
        /// <param name="assets"></param>
        private static void LoadAssets(string selectQuery, ManagementScope scope, long resourceId, Dictionary<long, SccmAsset> assets)
        {
            // resourceId is used only in the duplicate log text; selectQuery already carries any
            // filter.
            using (var searcher = CreateSearcher(scope, selectQuery))
            {
                foreach (var baseObj in searcher.Get())
                {
                    try
                    {
                        var asset = ReadAsset((ManagementObject)baseObj);
                        if (asset == null) continue;

                        // When two rows share a ResourceId, the first one wins; the later one is
                        // logged at Important level and dropped.
                        if (assets.ContainsKey(asset.ResourceId))
                        {
                            Logging.LogSection(LogSection.Scanning, LogLevel.Important, $"Asset skipped because of duplicated resource id ({resourceId}), boot machine name ({asset.Name}) and full domain name ({assets[asset.ResourceId].Name}).");
                            continue;
                        }

                        assets.Add(asset.ResourceId, asset);
                    }
                    catch (Exception ex)
                    {
                        // A row that fails to read is dropped; its id is logged only when it can
                        // be read as a nonzero uint.
                        var resId = GetProperty<uint>(baseObj, "ResourceId");
                        if (resId > 0) Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error reading asset data using resource id ({resId})...");
                    }
                }
            }
        }

        /// <summary>
        /// Builds connection option in order to connect to Sccm management server.
        /// </summary>
        /// <param name="credential"></param>
        /// <returns></returns>
        private static ConnectionOptions BuildConnectionOptions(SystemCredential credential)
        {
            // Impersonate lets the remote WMI provider act as the supplied account, and Default
            // leaves the authentication level to the DCOM default.
            return new ConnectionOptions
            {
                Impersonation = ImpersonationLevel.Impersonate,
                Authentication = AuthenticationLevel.Default,
                Username = credential.Username,
                SecurePassword = credential.Password.StringToSecureString(),
            };
        }
        /// <summary>
        /// Helper method in determining the asset's type.
        /// </summary>
        /// <param name="allAssets"></param>
        private void DetermineAssetTypes(Dictionary<long, SccmAsset> allAssets)
        {
            // Overwrites AssetType on every asset in the dictionary, so it must run after the
            // fields it depends on are loaded.
            foreach (var asset in allAssets)
            {
                asset.Value.AssetType = asset.Value.DetermineAssetType();
            }
        }

        /// <summary>
        /// Performs an search to look for software.
        /// </summary>
        /// <param name="managementScope"></param>
        /// <param name="allAssets"></param>
        /// <param name="resourceId"></param>
        /// <param name="isXSoftware"></param>
        private static void LoadSoftware(ManagementScope managementScope, IReadOnlyDictionary<long, SccmAsset> allAssets, long resourceId, bool isXSoftware = true)
        {
            // resourceIdTemp starts as the requested id and tracks the last row read, so the catch
            // can name the row being processed. With resourceId 0 and a failure before any row,
            // the id part of the message is empty.
            var resourceIdTemp = resourceId;
            // A single try wraps the whole enumeration: an exception stops software loading for
            // all remaining rows of this class, but entries already added stay.
            try
            {
                // isXSoftware true selects the _64 class, and the same flag reaches ReadSoftware
                // as is64Bit.
                var queryFormat = isXSoftware ? "SELECT * FROM SMS_G_System_ADD_REMOVE_PROGRAMS_64 {0}" : "SELECT * FROM SMS_G_System_ADD_REMOVE_PROGRAMS {0}";
                var query = FormatQuery(queryFormat, resourceId);

                using (var searcher = CreateSearcher(managementScope, query))
                {
                    foreach (var baseObj in searcher.Get())
                    {
                        resourceIdTemp = GetProperty<uint>(baseObj, "ResourceId");
                        // ResourceId is read as uint and widened to the long key; rows for assets
                        // not in the dictionary are ignored.
                        if (allAssets.TryGetValue(resourceIdTemp, out SccmAsset asset))
                        {
                            var software = ReadSoftware(baseObj, isXSoftware);
                            // ReadSoftware returns null for a blank name, so together these checks
                            // drop every nameless entry.
                            if (software != null && !string.IsNullOrWhiteSpace(software.DisplayName))
                            {
                                asset.SccmSoftwares.Add(software);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var resIdMessage = resourceIdTemp > 0 ? $@"using resource id ({resourceIdTemp})" : string.Empty;
                Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error fetching asset software {(isXSoftware ? "(x)" : string.Empty)}{resIdMessage}.");
            }
        }

        /// <summary>
        /// Performs an search to look for network details.
        /// </summary>
        /// <param name="managementScope"></param>
        /// <param name="resourceId"></param>
        /// <param name="allAssets"></param>        
        private static void LoadNetworkAdapters(ManagementScope managementScope, long resourceId, IReadOnlyDictionary<long, SccmAsset> allAssets)
        {
            // As in the other loaders, this starts at the requested id and is updated per row so a
            // failure can be logged with the id being read.
            var resourceIdTemp = resourceId;
            try
            {
                var query = FormatQuery("SELECT * FROM SMS_G_System_NETWORK_ADAPTER_CONFIGURATION {0}", resourceId);
                using (var searcher = CreateSearcher(managementScope, query))
                {
                    foreach (var baseObj in searcher.Get())
                    {
                        resourceIdTemp = GetProperty<uint>(baseObj, "ResourceId");
                        if (allAssets.TryGetValue(resourceIdTemp, out SccmAsset asset))
                        {
                            var adapter = ReadNetworkAdapter(baseObj);
                            // Adapters whose IsEmpty is true are not added; an asset can hold
                            // several adapters, one per matching row.
                            if (!adapter.IsEmpty)
                            {
                                asset.SccmNetworkAdapters.Add(adapter);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var resIdMessage = resourceIdTemp > 0 ? $@"using resource id ({resourceIdTemp})" : string.Empty;
                Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error fetching asset network adapters {resIdMessage}.");
            }
        }

        /// <summary>
        /// Helper method to create a query that takes into consideration a specific resource id.
        /// </summary>
        /// <param name="queryFormat"></param>
        /// <param name="resourceId"></param>
        /// <returns></returns>
        private static string FormatQuery(string queryFormat, long resourceId)
        {
            // FormatQuery("SELECT * FROM SMS_G_System_PC_BIOS {0}", 0) gives "SELECT * FROM
            // SMS_G_System_PC_BIOS " with no filter, while resourceId 42 gives "... WHERE
            // ResourceId = 42". Any nonzero value, negative included, adds the filter.
            return string.Format(queryFormat, (resourceId == 0 ? string.Empty : $@"WHERE ResourceId = {resourceId}"));
        }
        /// <summary>
        /// Performs an search to look for PC information.
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="resourceId"></param>
        /// <param name="assets"></param>
        private static void LoadComputerSystem(ManagementScope scope, long resourceId, IReadOnlyDictionary<long, SccmAsset> assets)
        {
            var sccmIdTemp = resourceId;
            try
            {
                var query = FormatQuery("SELECT * FROM SMS_G_System_COMPUTER_SYSTEM {0}", resourceId);
                // One try covers the whole enumeration, so an exception ends this load for all
                // remaining rows.
                using (var searcher = CreateSearcher(scope, query))

                    foreach (var baseObj in searcher.Get())
                    {
                        sccmIdTemp = GetProperty<uint>(baseObj, "ResourceId");
                        if (assets.TryGetValue(sccmIdTemp, out SccmAsset asset))
                        {
                            // Manufacturer and Model are overwritten by each matching row, even
                            // with null. NumberOfProcessors changes only when nonzero, so a row
                            // reporting 0 keeps the earlier value.
                            asset.PcManufacturer = GetProperty<string>(baseObj, "Manufacturer");
                            asset.PcModel = GetProperty<string>(baseObj, "Model");
                            var numberOfProcessors = GetProperty<uint>(baseObj, "NumberOfProcessors");
                            if (numberOfProcessors != 0)
                            {
                                // Convert.ToInt32 on a uint above int.MaxValue throws
                                // OverflowException, which the catch below logs and which ends
                                // this load.
                                asset.NumberOfProcessors = Convert.ToInt32(numberOfProcessors);
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                var resIdMessage = sccmIdTemp > 0 ? $@"using resource id ({sccmIdTemp})" : string.Empty;
                Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error fetching asset PC information {resIdMessage}.");
            }
        }

        /// <summary>
        /// Performs an search to look for memory details.
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="resourceId"></param>
        /// <param name="assets"></param>
        private static void LoadPhysicalMemory(ManagementScope scope, long resourceId, IReadOnlyDictionary<long, SccmAsset> assets)
        {
            var sccmIdTemp = resourceId;
            try
            {
                var query = FormatQuery("SELECT * FROM SMS_G_System_X86_PC_MEMORY {0}", resourceId);
                using (var searcher = CreateSearcher(scope, query))
                    foreach (var baseObj in searcher.Get())
                    {
                        sccmIdTemp = GetProperty<uint>(baseObj, "ResourceId");
                        if (assets.TryGetValue(sccmIdTemp, out SccmAsset asset))
                        {
                            var memory = GetProperty<ulong>(baseObj, "TotalPhysicalMemory");
                            if (memory != 0)
                            {
                                // Integer division truncates: 8388608 / 1024 = 8192 and 1500 /
                                // 1024 = 1, so a nonzero value under 1024 stores 0.
                                asset.TotalPhysicalMemory = Convert.ToInt64(memory / 1024);
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                var resIdMessage = sccmIdTemp > 0 ? $@"using resource id ({sccmIdTemp})" : string.Empty;
                Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error fetching asset memory information {resIdMessage}.");
            }
        }

        /// <summary>
        /// Performs an search to look for bios details.
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="resourceId"></param>
        /// <param name="assets"></param>
        private static void LoadBiosInfo(ManagementScope scope, long resourceId, IReadOnlyDictionary<long, SccmAsset> assets)
        {
            var sccmIdTemp = resourceId;
            try
            {
                var query = FormatQuery("SELECT * FROM SMS_G_System_PC_BIOS {0}", resourceId);
                using (var searcher = CreateSearcher(scope, query))
                    foreach (var baseObj in searcher.Get())
                    {
                        sccmIdTemp = GetProperty<uint>(baseObj, "ResourceId");
                        if (assets.TryGetValue(sccmIdTemp, out SccmAsset asset))
                        {
                            // Each matching row overwrites the serial number, with null when the
                            // property is missing.
                            asset.BiosSerialNumber = GetProperty<string>(baseObj, "SerialNumber");
                        }
                    }
            }
            catch (Exception ex)
            {
                var resIdMessage = sccmIdTemp > 0 ? $@"using resource id ({sccmIdTemp})" : string.Empty;
                Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error fetching asset bios information {resIdMessage}.");
            }
        }

        /// <summary>
        /// Performs an search to look for operating system details.
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="resourceId"></param>
        /// <param name="assets"></param>
        private static void LoadOperatingSystem(ManagementScope scope, long resourceId, IReadOnlyDictionary<long, SccmAsset> assets)
        {
            var sccmIdTemp = resourceId;
            try
            {
                var query = FormatQuery("SELECT * FROM SMS_G_System_OPERATING_SYSTEM {0}", resourceId);
                using (var searcher = CreateSearcher(scope, query))
                {
                    foreach (var baseObj in searcher.Get())
                    {
                        sccmIdTemp = GetProperty<uint>(baseObj, "ResourceId");
                        if (assets.TryGetValue(sccmIdTemp, out SccmAsset asset))
                        {
                            // All six fields are overwritten by every matching row, so when an
                            // asset has several rows, the last row wins.
                            asset.OsCaption = GetProperty<string>(baseObj, "Caption");
                            asset.OsName = GetProperty<string>(baseObj, "Name");
                            asset.CsdVersion = GetProperty<string>(baseObj, "CSDVersion");
                            asset.OsManufacturer = GetProperty<string>(baseObj, "Manufacturer");
                            asset.OsVersion = GetProperty<string>(baseObj, "Version");
                            asset.OsSerialNumber = GetProperty<string>(baseObj, "SerialNumber");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var resIdMessage = sccmIdTemp > 0 ? $@"using resource id ({sccmIdTemp})" : string.Empty;
                Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error fetching asset operating system information {resIdMessage}.");
            }
        }

        /// <summary>
        /// Performs an search to look for processor details.
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="resourceId"></param>
        /// <param name="allAssets"></param>
        private static void LoadProcessors(ManagementScope scope, long resourceId, IReadOnlyDictionary<long, SccmAsset> allAssets)
        {
            var sccmIdTemp = resourceId;
            try
            {
                var query = FormatQuery("SELECT * FROM SMS_G_System_PROCESSOR {0}", resourceId);
                using (var searcher = CreateSearcher(scope, query))
                {
                    foreach (var baseObj in searcher.Get())
                    {
                        sccmIdTemp = GetProperty<uint>(baseObj, "ResourceId");
                        if (allAssets.TryGetValue(sccmIdTemp, out SccmAsset asset))
                        {
                            // For assets with several processor rows, the last nonzero NormSpeed
                            // and NumberOfCores win and CpuManufacturer comes from the last row;
                            // values are not summed across rows.
                            var processorNormSpeed = GetProperty<uint>(baseObj, "NormSpeed");
                            if (processorNormSpeed != 0)
                            {
                                asset.NormSpeed = Convert.ToInt32(processorNormSpeed);
                            }

                            var numberOfCores = GetProperty<uint>(baseObj, "NumberOfCores");
                            if (numberOfCores != 0)
                            {
                                asset.NumberOfCores = Convert.ToInt32(numberOfCores);
                            }

                            asset.CpuManufacturer = GetProperty<string>(baseObj, "Manufacturer");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var resIdMessage = sccmIdTemp > 0 ? $@"using resource id ({sccmIdTemp})" : string.Empty;
                Logging.LogSection(LogSection.Scanning, LogLevel.Verbose, ex, $@"Error fetching asset processor information {resIdMessage}.");
            }
        }

        /// <summary>
        /// Builds a network adapter given the searched network adapter's data.
        /// </summary>
        /// <param name="networkAdapterQueryResult"></param>
        /// <returns></returns>
        private static SccmNetworkAdapter ReadNetworkAdapter(ManagementBaseObject networkAdapterQueryResult)
        {
            // A missing Index yields 0 through GetProperty, so such adapters get Index 0.
            var index = GetProperty<uint>(networkAdapterQueryResult, "Index");
            var networkAdapter = new SccmNetworkAdapter
            {
                MacAddress = GetProperty<string>(networkAdapterQueryResult, "MACAddress"),
                IpAddress = ReadIpProperty(networkAdapterQueryResult, "IPAddress"),
                IpSubnet = ReadIpProperty(networkAdapterQueryResult, "IPSubnet"),
                ServiceName = GetProperty<string>(networkAdapterQueryResult, "ServiceName"),
                Index = Convert.ToInt32(index)
            };

            return networkAdapter;
        }
        /// <summary>
        /// Helper method in getting network value(s).
        /// </summary>
        /// <param name="networkAdapterResult"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        private static string ReadIpProperty(ManagementBaseObject networkAdapterResult, string property)
        {
            var ip = GetProperty<string>(networkAdapterResult, property);
            // Null, empty or whitespace values are returned unchanged, not turned into null.
            if (string.IsNullOrWhiteSpace(ip)) return ip;

            var match = IpAddressPattern.Match(ip);
            // The first dotted IPv4 address in the value is kept (an adapter may list several
            // addresses, IPv6 ones too, separated by commas); a value without one becomes null.
            if (!match.Success) return null;

            return match.Value;
        }

        /// <summary>
        /// Gets a valid Sccm sites.
        /// </summary>
        /// <param name="managementScope"></param>
        /// <returns></returns>
        private static IEnumerable<string> EnumerateSiteCodes(ManagementScope managementScope)
        {
            // In WQL LIKE, each underscore matches exactly one character, so this selects
            // namespace names of eight characters that begin with SMS.
            var query = "SELECT Name FROM __NAMESPACE WHERE Name LIKE 'SMS_____'";
            // As an iterator, the query runs only when the caller enumerates, and the searcher is
            // disposed when that enumeration finishes.
            using (var searcher = CreateSearcher(managementScope, query))
                foreach (var baseObj in searcher.Get())
                {
                    var name = GetProperty<string>(baseObj, "Name");
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        yield return name;
                    }
                }
        }

        /// <summary>
        /// Performs a search for a sccm management point.
        /// </summary>
        /// <param name="managementScope"></param>
        /// <returns></returns>
        private static SccmServer GetSiteServer(ManagementScope managementScope)
        {
            // Uses default enumeration options instead of CreateSearcher and returns from the
            // first row; null when the query yields nothing.
            using (var searcher = new ManagementObjectSearcher(managementScope, ServerQuery))
                foreach (var baseObj in searcher.Get())
                {
                    // The row's SiteCode feeds Domain; position is the index of the last
                    // underscore, for example 3 for ABC_DE, and Left receives that number. A value
                    // without '_' is kept whole.
                    var domain = GetProperty<string>(baseObj, "SiteCode") ?? string.Empty;
                    if (!string.IsNullOrWhiteSpace(domain))
                    {
                        var position = domain.LastIndexOf('_');
                        if (position > -1)
                            domain = domain.Left(position);
                    }

                    return new SccmServer
                    {
                        ServerName = GetProperty<string>(baseObj, "NetworkOSPath") ?? string.Empty,
                        Domain = domain
                    };
                }
            return null;
        }

        /// <summary>
        /// Returns a new Sccm site given a searched result.
        /// </summary>
        /// <param name="siteResult"></param>
        /// <returns></returns>
        private static SccmSite ReadSite(ManagementBaseObject siteResult)
        {
            // Version is read twice: as uint for BuildNumber and as string for the Version field.
            // GetProperty returns the default for whichever type does not match the stored value,
            // so one of the two ends up 0 or null.
            var version = GetProperty<uint>(siteResult, "Version");
            var site = new SccmSite
            {
                Code = GetProperty<string>(siteResult, "SiteCode"),
                Name = GetProperty<string>(siteResult, "SiteName"),
                Status = SiteStatusNames.TryGetValue(GetProperty<uint>(siteResult, "Status"), out var status) ? status : "Unknown",
                Version = GetProperty<string>(siteResult, "Version")
            };

            // BuildNumber stays unset when Version is 0 or not a uint; a uint above int.MaxValue
            // throws OverflowException here.
            if (version != 0) site.BuildNumber = Convert.ToInt32(version);

            return site;
        }

        /// <summary>
        /// Builds a Sccm software given the searched software result.
        /// </summary>
        /// <param name="softwareResult"></param>
        /// <param name="is64Bit"></param>
        /// <returns></returns>
        private static SccmSoftware ReadSoftware(ManagementBaseObject softwareResult, bool is64Bit)
        {
            // Version is trimmed before being passed to CleanSoftwareName and stored on the
            // software entry.
            var version = GetProperty<string>(softwareResult, "Version")?.Trim();
            string displayName = GetProperty<string>(softwareResult, "DisplayName0")?.Trim();
            var fallbackDisplayName = GetProperty<string>(softwareResult, "DisplayName")?.Trim();
            // DisplayName0 is preferred and DisplayName is the fallback; both are trimmed first,
            // so whitespace-only names count as empty.
            string unCorrectedDisplayName = !string.IsNullOrEmpty(displayName) ? displayName : !string.IsNullOrEmpty(fallbackDisplayName) ? fallbackDisplayName : string.Empty;
            if (string.IsNullOrWhiteSpace(unCorrectedDisplayName))
            {
                Logging.DBG($@"Software name is empty.");
            }
            // A nameless row gives null, which LoadSoftware skips.
            if (!string.IsNullOrEmpty(unCorrectedDisplayName))
            {
                displayName = unCorrectedDisplayName.CleanSoftwareName(version);

                var software = new SccmSoftware
                {
                    Is64Bit = is64Bit,
                    DisplayName = displayName,
                    Publisher = GetProperty<string>(softwareResult, "Publisher0")?.Trim(),
                    Version = version
                };

                // InstallDate0 must be exactly eight digits in yyyyMMdd form; any other value
                // leaves InstallDate unset without an error.
                var installDate = GetProperty<string>(softwareResult, "InstallDate0");
                if (!string.IsNullOrEmpty(installDate) && DateTime.TryParseExact(installDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var time))
                {
                    software.InstallDate = time;
                }
                return software;
            }
            return null;
        }

        /// <summary>
        /// Returns an asset given a searched asset result.
        /// </summary>
        /// <param name="assetResult"></param>
        /// <returns></returns>
        private static SccmAsset ReadAsset(ManagementBaseObject assetResult)
        {
            // ResourceId becomes the dictionary key in LoadAssets, and a missing value yields 0.
            // HasClient is true only when Client is exactly 1.
            var sccmAsset = new SccmAsset
            {
                ResourceId = GetProperty<uint>(assetResult, "ResourceId"),
                FullDomainName = GetProperty<string>(assetResult, "FullDomainName"),
                Name = GetProperty<string>(assetResult, "Name"),
                OperatingSystemNameandVersion = GetProperty<string>(assetResult, "OperatingSystemNameandVersion"),
                ResourceDomainORWorkgroup = GetProperty<string>(assetResult, "ResourceDomainORWorkgroup"),
                ClientVersion = GetProperty<string>(assetResult, "ClientVersion"),
                CpuType = GetProperty<string>(assetResult, "CPUType"),
                HasClient = GetProperty<uint>(assetResult, "Client") == 1,
            };

            // GetPropertyValue is called directly here rather than through GetProperty. An
            // exception from it or from the uint cast reaches LoadAssets, which logs it and drops
            // the whole asset.
            var clientEdition = assetResult.GetPropertyValue("ClientEdition");
            if (clientEdition != null)
            {
                sccmAsset.ClientEdition = (ClientEdition)Convert.ToInt32((uint)clientEdition);
            }

            var creationDate = GetProperty<string>(assetResult, "CreationDate");
            // Only the first 14 characters, yyyyMMddHHmmss, are parsed, and the rest of the value
            // is ignored; a value of 14 characters or fewer fails the Length > 14 test and leaves
            // CreationDate unset.
            if (!string.IsNullOrWhiteSpace(creationDate) && creationDate.Length > 14 && DateTime.TryParseExact(creationDate.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var time))
            {
                sccmAsset.CreationDate = time;
            }

            return sccmAsset;
        }

        /// <summary>
        /// Helper method to get propties values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="managementBase"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private static T GetProperty<T>(ManagementBaseObject managementBase, string propertyName)
        {
            // (T) on a boxed value is an unboxing cast that needs the exact stored type, so a uint
            // property read as GetProperty<long> throws InvalidCastException and gives 0. Missing
            // properties, nulls and such mismatches all come back as default(T), and callers
            // cannot tell them apart.
            T result;
            try
            {
                var propertyValue = managementBase.GetPropertyValue(propertyName);
                if (propertyValue == null) return default(T);
                result = (T)propertyValue;
            }
            catch (Exception)
            {
                result = default(T);
            }
            return result;
        }
    }
}
