using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Management;
using Ralvorix.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.Exchange;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Exchange;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;
using EntityFramework.Toolkit;

namespace PrineMex.BL {
    /// <summary>
    /// Used to handle Exchange.
    /// </summary>
    public class ExchangeManager : IExchangeManager {
        /// <summary>
        /// The instance of the Exchange Client Service that is used to communicate with PowerShell.
        /// </summary>
        private readonly IExchangeClient exchangeClient;

        /// <summary>
        /// The instance of the repository used to handle the server/primary data for Exchange.
        /// </summary>
        private readonly IExchangeServerRepository exchangeServerRepository;

        /// <summary>
        /// The instance of the repository used to get the assets from the database.
        /// </summary>
        private readonly IAssetRepository assetRepository;

        /// <summary>
        /// The instance of the repository used to handle the errors that occurred during scanning.
        /// </summary>
        private readonly IAssetErrorRepository assetErrorRepository;

        /// <summary>
        /// The instance of the repository used to handle scan times for named scans.
        /// </summary>
        private readonly ILastScanRepository lastScanRepository;
        
        /// <summary>
        /// The instance of the repository used to handle the services for Exchange.
        /// </summary>
        private readonly IAssetServiceRepository assetServiceRepository;

        /// <summary>
        /// The instance of the dateTimeService that is used to get date and times.
        /// </summary>
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// <c>List</c> of FQDNs from active Exchange servers.
        /// </summary>
        private List<string> exchangeServerFQDNs;

        /// <summary>
        /// The <c>DateTime</c> the <c>exchangeServerFQDNs</c> <c>List</c> was generated last.
        /// </summary>
        private DateTime exchangeServerFqdnsLastScanned = DateTime.MinValue;

        /// <summary>
        /// Lock this object when getting the exchange servers FQDNs.
        /// </summary>
        private readonly object exchangeServerFQDNsLockingObject = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="ExchangeManager"/> class.
        /// </summary>
        /// <param name="exchangeClient">The instance of the Exchange Client Service that is used to get the data.</param>
        /// <param name="exchangeServerRepository">The instance of the repository used to handle the server (primary) data for Exchange.</param>
        /// <param name="assetRepository">The instance of the repository used to get the assets from the database.</param>
        /// <param name="assetErrorRepository">The instance of the repository used to handle the errors that occurred during scanning.</param>
        /// <param name="lastScanRepository">The instance of the repository used to handle the 'LastScan' table.</param>
        /// <param name="assetServiceRepository">The instance of the repository used to handle the services for Exchange.</param>
        /// <param name="dateTimeService">The instance of the dateTimeService that is used to get date and times.</param>
        public ExchangeManager(IExchangeClient exchangeClient, IExchangeServerRepository exchangeServerRepository, IAssetRepository assetRepository, IAssetErrorRepository assetErrorRepository, ILastScanRepository lastScanRepository, IAssetServiceRepository assetServiceRepository, IDateTimeService dateTimeService) {
            this.exchangeServerRepository = exchangeServerRepository ?? throw new ArgumentNullException(nameof(exchangeServerRepository));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.exchangeClient = exchangeClient ?? throw new ArgumentNullException(nameof(exchangeClient));
            this.assetErrorRepository = assetErrorRepository ?? throw new ArgumentNullException(nameof(assetErrorRepository));
            this.lastScanRepository = lastScanRepository ?? throw new ArgumentNullException(nameof(lastScanRepository));
            this.assetServiceRepository = assetServiceRepository ?? throw new ArgumentNullException(nameof(assetServiceRepository));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Gets the list of FQDNs for active Exchange servers.
        /// </summary>
        /// <returns>The <c>List</c> of FQDNs for active Exchange servers.</returns>
        private List<string> ExchangeServerFQDNs() {
            return this.exchangeServerFQDNs;
        }

        /// <summary>
        /// Sets the list of FQDNs for active Exchange servers.
        /// </summary>
        /// <param name="value">The new value for the list of FQDNs.</param>
        private void ExchangeServerFQDNs(List<string> value) {
            this.exchangeServerFQDNs = value;
        }

        /// <summary>
        /// The function <c>GetAsset</c> tries to find the asset linked to the received <c>assetUnique</c>,
        ///   based on the received <c>dbContext</c> parameter.
        /// </summary>
        /// <param name="assetUnique">The <c>assetUnique</c> to find the asset for.</param>
        /// <param name="dbContext">The <c>DatabaseContext</c> within which the database context has to be queried.</param>
        /// <returns>The asset linked to the received <c>assetUnique</c> is returned, if no asset is found then <c>null</c> is returned.</returns>
        private Asset GetAsset(string assetUnique, IDbContext dbContext) {
            Asset asset = this.assetRepository.GetAssetByAssetUnique(assetUnique, dbContext);
            if (asset == null) {
                // A missing asset is only logged; callers decide how to handle the null result.
                Exchange("asset with asset unique: " + assetUnique + " could not be found.", null, LogLevel.Diagnostic);
            }

            return asset;
        }

        /// <summary>
        /// The checks run from cheapest to most expensive: the address and FQDN checks avoid
        /// querying the domain for assets that could not be scanned anyway.
        /// </summary>
        private bool IsScanningPossible(Asset asset, List<SystemCredential> credentials, ManagementScope scope, IDbContext dbContext) {
            if (string.IsNullOrEmpty(asset.IPAddress)) {
                Exchange("asset with asset unique: " + asset.AssetUnique + " has an empty IPv4 address, skipping scanning.", null, LogLevel.Diagnostic);
                return false;
            }

            if (string.IsNullOrWhiteSpace(asset.FQDN)) {
                Exchange(string.Format(CultureInfo.InvariantCulture, "the FQDN of asset with ID: {0} could not be determined, skipping scanning", asset.Id), null, LogLevel.Diagnostic);
                return false;
            }

            // This runs a domain lookup the first time it is called; later calls reuse the cached
            // list.
            if (!IsActiveExchangeServerInDomain(asset, credentials)) {
                Exchange(asset.AssetUnique + " is not an active Exchange server in this domain, skipping Exchange.", null, LogLevel.Diagnostic);
                return false;
            }

            Exchange(string.Format(CultureInfo.InvariantCulture, "the scan is advancing for asset with asset unique: {0} and asset ID: {1}", asset.AssetUnique, asset.Id), null, LogLevel.Diagnostic);
            return true;
        }

        /// <summary>
        /// The function will check if there are any running Exchange Service(s) on this server.
        /// </summary>
        /// <param name="scope">The <c>ManagementScope</c> to the remote system.</param>
        /// <param name="options">The <c>ConnectionOptions</c> for the remote system.</param>
        /// <returns>Returns <c>true</c> if an Exchange service could be found on the remote system, otherwise <c>false</c> is returned.</returns>
        public bool HasRunningExchangeService(ManagementScope scope, ConnectionOptions options) {
            bool result = false;

            try {
                // The Exchange namespace must exist for the connection to succeed; the service
                // query then runs in the CIMV2 namespace, where Win32_Service lives.
                ManagementScope mgmtScope = WmiUtils.GetScope(@"root\MSExchange", scope, options, true);
                mgmtScope.Connect();
                ManagementScope serviceScope = WmiUtils.GetScope(@"root\cimv2", scope, options, true);
                serviceScope.Connect();

                // Win32_Service contains the names of a service (unique within the system: Exchange service names do not need to be unique on the system), its display name, description, its installed path, it's version.
                ManagementObjectCollection wmiResults = WmiUtils.GetForwardOnlyObjectCollection("SELECT * FROM Win32_Service", serviceScope, false, 15);

                // Exchange Service count should be greater than 2, because Exchange self service has `*Microsoft Exchange*` in its DisplayName single service and has duplicated results in Win32_Service
                result = (wmiResults?.OfType<ManagementObject>().ToList())?.Count(mo => mo["DisplayName"].ToString().Contains(@"Microsoft Exchange")) > 2;
            } catch (ManagementException mex) {
                // A missing namespace or class means Exchange is not installed. Every failure path
                // leaves the result false.
                if ((mex.ErrorCode == ManagementStatus.InvalidNamespace) || (mex.ErrorCode == ManagementStatus.InvalidClass)) {
                    /* the namespace was not found, so no exchange installed */
                    Logging.LogSection(LogSection.Exchange, LogLevel.Diagnostic, "The namespace was not found. No Exchange services running.");
                } else {
                    /* another error is thrown */
                    Logging.LogSection(LogSection.Exchange, LogLevel.Diagnostic, mex, $"Root\\MSExchange could not be opened on {scope.Path}, we can't tell whether exchange is running or not.");
                }
            } catch (Exception e) {
                Logging.LogSection(LogSection.Exchange, LogLevel.Diagnostic, e, "An unknown error happened while attempting to check if Exchange is running.");
            }

            return result;
        }

        /// <summary>
        /// The function will check if the received asset is an active Exchange server within the domain.
        /// </summary>
        /// <param name="asset">The asset to check.</param>
        /// <param name="credentials">The credentials needed for the PowerShell commands, if not set Windows Integrated Authentication will be used.</param>
        /// <returns>Returns true if the received asset is an active Exchange machine within the domain otherwise false.</returns>
        public bool IsActiveExchangeServerInDomain(Asset asset, List<SystemCredential> credentials) {
            // Checked before the lock so that assets without an FQDN never trigger a domain
            // lookup.
            if (string.IsNullOrEmpty(asset.FQDN)) {
                return false;
            }

            Exchange($"Waiting for lock before checking for active Exchange server in domain with asset FQDN: {asset.FQDN}.", null, LogLevel.Verbose);
            bool hasExchange;
            // Callers on several threads share the cached list; the lock keeps them from fetching
            // it more than once at the same time and from reading it while it is being replaced.
            lock (exchangeServerFQDNsLockingObject) {
                Exchange($"Checking for active Exchange server in domain with asset FQDN: {asset.FQDN}.", null, LogLevel.Verbose);

                // The FQDN list is fetched once per manager instance, on the first call, and
                // reused afterwards. A null result is not cached, so a later call fetches again;
                // an empty list is cached.
                if (ExchangeServerFQDNs() == null) {
                    // The fetch time is recorded before the fetch, so it is set even when the
                    // fetch throws.
                    exchangeServerFqdnsLastScanned = dateTimeService.GetUtcDateTime();

                    Exchange("Retrieving list of Exchange servers from the domain.", null, LogLevel.Verbose);
                    ExchangeServerFQDNs(exchangeClient.GetExchangeServerFqdns(asset, credentials));
                    Exchange(ExchangeServerFQDNs() == null ? "No Exchange servers found in domain." : $"Found {ExchangeServerFQDNs().Count} Exchange server(s): {string.Join(", ", ExchangeServerFQDNs())}.", null, LogLevel.Verbose);
                }

                // FQDNs are matched case-insensitively, so "EX01.corp.local" matches
                // "ex01.CORP.LOCAL".
                hasExchange = (ExchangeServerFQDNs() != null) && ExchangeServerFQDNs().Contains(asset.FQDN, StringComparer.InvariantCultureIgnoreCase);

                Exchange(hasExchange ? $"{asset.FQDN} was identified as Exchange server. Advancing with Exchange." : $"{asset.FQDN} was not identified as Exchange server. Skipping Exchange.", null, LogLevel.Diagnostic);
                Exchange($"Releasing lock from checking for active Exchange server in domain with asset FQDN: {asset.FQDN}.", null, LogLevel.Verbose);
            }

            Exchange($"Released lock from checking for active Exchange server in domain with asset FQDN: {asset.FQDN}.", null, LogLevel.Verbose);
            return hasExchange;
        }

        /// <summary>
        /// The function <c>ScanAndParseExchange</c> gets the Exchange results.
        /// </summary>
        /// <param name="assetUnique">The asset unique for which the extra data has to be scanned.</param>
        /// <param name="scope">The <c>ManagementScope</c> to the remote system (not used).</param>
        /// <param name="credentials">The credentials used to connect to the Exchange with PowerShell.</param>
        /// <param name="dbContext">The <c>DatabaseContext</c> within which the database context has to be queried.</param>
        /// <returns>The <c>ExchangeScanResult</c> containing the Exchange data is returned.</returns>
        public ExchangeScanResult ScanAndParseExchange(string assetUnique, ManagementScope scope, List<SystemCredential> credentials, IDbContext dbContext) {
            // Whitespace-only values are rejected as well as null.
            if (string.IsNullOrWhiteSpace(assetUnique)) {
                throw new ArgumentNullException(nameof(assetUnique));
            }

            Asset asset = GetAsset(assetUnique, dbContext);
            if ((asset == null) || !IsScanningPossible(asset, credentials, scope, dbContext)) {
                return null;
            }

            Exchange(string.Format(CultureInfo.InvariantCulture, "The asset with ID: {0} will be scanned for Exchange merely from a PowerShell perspective, progressing with scan.", asset.Id), null, LogLevel.Diagnostic);
            ExchangeScanResult exchangeScanResult = new ExchangeScanResult();

            // Without credentials no remote call is made, and the result holds only the error and
            // has no asset unique set.
            if (credentials.Count == 0) {
                Exchange("credentials corresponding with this exchange server in " + asset.FQDN + " cannot be found", null, LogLevel.Diagnostic);
                exchangeScanResult.ScanningTargetErrors.Add("No credentials could be found for this Exchange server.");
            } else {
                // The result returned by the client replaces the empty one created above.
                exchangeScanResult = exchangeClient.ScanAndParseExchange(asset.FQDN, credentials);
                exchangeScanResult.AssetUnique = asset.AssetUnique;
                if (exchangeScanResult.Server != null) {
                    exchangeScanResult.Server.AssetId = asset.Id;
                }
            }

            return exchangeScanResult;
        }

        /// <summary>
        /// The function <c>ScanParseAndSaveExchange</c> gets the Exchange results, parses and saves it into the database.
        /// </summary>
        /// <param name="assetUnique">The asset unique for which the extra data has to be scanned.</param>
        /// <param name="scope">The <c>ManagementScope</c> to the remote system (not used).</param>
        /// <param name="credentials">The credentials used to connect to the Exchange with PowerShell.</param>
        /// <param name="connection">The database connection to use to query the database.</param>
        /// <returns>The <c>ExchangeScanResult</c> containing the Exchange data is returned.</returns>
        public ExchangeScanResult ScanParseAndSaveExchange(string assetUnique, ManagementScope scope, List<SystemCredential> credentials, IDbConnection connection) {
            if (string.IsNullOrWhiteSpace(assetUnique)) {
                throw new ArgumentNullException(nameof(assetUnique));
            }

            Asset asset;
            // This context is used only for the lookup and checks and is disposed before the long
            // remote scan starts; each save below opens its own context on the same connection.
            using (DatabaseContext ctx = new DatabaseContext(connection)) {
                asset = GetAsset(assetUnique, ctx);
                if ((asset == null) || !IsScanningPossible(asset, credentials, scope, ctx)) {
                    return null;
                }
            }

            Exchange(string.Format(CultureInfo.InvariantCulture, "The asset with ID: {0} will be scanned for Exchange merely from a PowerShell perspective, progressing with scan.", asset.Id), null, LogLevel.Diagnostic);

            Stopwatch scanWatch = Stopwatch.StartNew();
            ExchangeScanResult exchangeScanResult = new ExchangeScanResult();

            // The result is returned before timing and saving, so its ScanTime is never set and it
            // has no server.
            if (credentials.Count == 0) {
                Exchange("credentials corresponding with this exchange server in " + asset.FQDN + " cannot be found", null, LogLevel.Diagnostic);
                exchangeScanResult.ScanningTargetErrors.Add("No credentials could be found for this Exchange server.");
                return exchangeScanResult;
            }

            bool stopAttemptingToScan = false;

            // Loop through credentials
            foreach (SystemCredential systemCredential in credentials) {
                Exchange("Attempting scan using credentials with name: " + systemCredential.Name + " for Exchange server in domain " + asset.FQDN, null, LogLevel.Diagnostic);

                // Credentials missing a username or password are skipped without being tried.
                if (string.IsNullOrEmpty(systemCredential.Username) || string.IsNullOrEmpty(systemCredential.Password)) {
                    Exchange("Username or password were empty, attempting to scan using the other credentials", null, LogLevel.Diagnostic);
                    continue;
                }

                PsRunner psRunner = new PsRunner();
                List<SecureCredentials> psCredentials = new List<SecureCredentials> {
                    new SecureCredentials(MyStrings.StringToSecureString(systemCredential.Username), MyStrings.StringToSecureString(systemCredential.Password))
                };

                Exchange("attempting scanning Exchange server " + asset.FQDN, null, LogLevel.Diagnostic);
                psRunner.LogRemoteShellDetails(asset.FQDN, psCredentials);

                try {
                    int earlierErrorCount = exchangeScanResult.ScanningTargetErrors.Count;
                    ExchangeServer exchangeServer = exchangeClient.ScanAndParseExchangeServer(asset.FQDN, psCredentials, psRunner, exchangeScanResult);

                    // If the ScanAndParseExchangeServer failed we try another credential
                    if (exchangeServer == null) {
                        continue;
                    }

                    try {
                        exchangeClient.GetThrottlingPolicy(asset.FQDN, psCredentials, psRunner, exchangeScanResult);
                    } catch (Exception e) {
                        Exchange(e, "An exception happened while scanning the Exchange throttling policies services for " + asset.FQDN, exchangeScanResult, LogLevel.Warning);
                    }

                    try {
                        using (DatabaseContext ctx = new DatabaseContext(connection)) {
                            // The old server row is removed before the new one is added, so each
                            // asset keeps at most one ExchangeServer row. Child rows saved below
                            // are added in separate contexts after this save.
                            DeleteOldServerData(asset.Id, exchangeServer, ctx);
                            exchangeServer.AssetId = asset.Id;
                            SaveServerData(exchangeServer, ctx);
                        }
                    } catch (Exception e) {
                        Exchange(e, "An exception happened while scanning the Exchange server for " + asset.FQDN, exchangeScanResult, LogLevel.Warning);
                    }

                    // Set again outside the try, because the save block above can throw before
                    // reaching its own assignment and the child collections below still need the
                    // asset ID.
                    exchangeServer.AssetId = asset.Id;

                    // Each section runs in its own try so that a failure in mailboxes, users,
                    // groups, licences or mobile devices is recorded as a scan error without
                    // stopping the remaining sections. Each section saves only when it returned at
                    // least one item.
                    try {
                        exchangeClient.ScanAndParseMailboxes(asset.FQDN, psCredentials, psRunner, exchangeServer, exchangeScanResult);
                        if ((exchangeServer.Mailboxes != null) && (exchangeServer.Mailboxes.Count > 0)) {
                            using (DatabaseContext ctx = new DatabaseContext(connection)) {
                                ctx.Set<ExchangeMailbox>().AddRange(exchangeServer.Mailboxes);
                                ctx.SaveChanges();
                            }
                        }
                    } catch (Exception e) {
                        Exchange(e, "An exception happened while scanning the Exchange mailboxes for " + asset.FQDN, exchangeScanResult, LogLevel.Warning);
                    }

                    try {
                        exchangeClient.ScanAndParseUsers(asset.FQDN, psCredentials, psRunner, exchangeServer, exchangeScanResult);
                        if ((exchangeServer.Users != null) && (exchangeServer.Users.Count > 0)) {
                            using (DatabaseContext ctx = new DatabaseContext(connection)) {
                                ctx.Set<ExchangeUser>().AddRange(exchangeServer.Users);
                                ctx.SaveChanges();
                            }
                        }
                    } catch (Exception e) {
                        Exchange(e, "An exception happened while scanning the Exchange users for " + asset.FQDN, exchangeScanResult, LogLevel.Warning);
                    }

                    try {
                        exchangeClient.ScanAndParseGroups(asset.FQDN, psCredentials, psRunner, exchangeServer, exchangeScanResult);
                        if ((exchangeServer.Groups != null) && (exchangeServer.Groups.Count > 0)) {
                            using (DatabaseContext ctx = new DatabaseContext(connection)) {
                                ctx.Set<ExchangeGroup>().AddRange(exchangeServer.Groups);
                                ctx.SaveChanges();
                            }
                        }
                    } catch (Exception e) {
                        Exchange(e, "An exception happened while scanning the Exchange groups for " + asset.FQDN, exchangeScanResult, LogLevel.Warning);
                    }

                    try {
                        exchangeClient.ScanAndParseLicenses(asset.FQDN, psCredentials, psRunner, exchangeServer, exchangeScanResult);
                        if ((exchangeServer.Licenses != null) && (exchangeServer.Licenses.Count > 0)) {
                            using (DatabaseContext ctx = new DatabaseContext(connection)) {
                                ctx.Set<ExchangeLicense>().AddRange(exchangeServer.Licenses);
                                ctx.SaveChanges();
                            }
                        }
                    } catch (Exception e) {
                        Exchange(e, "An exception happened while scanning the Exchange licenses for " + asset.FQDN, exchangeScanResult, LogLevel.Warning);
                    }

                    try {
                        exchangeClient.ScanAndParseMobileDevices(asset.FQDN, psCredentials, psRunner, exchangeServer, exchangeScanResult);
                        if ((exchangeServer.ActiveSyncDevices != null) && (exchangeServer.ActiveSyncDevices.Count > 0)) {
                            using (DatabaseContext ctx = new DatabaseContext(connection)) {
                                ctx.Set<ExchangeActiveSyncDevice>().AddRange(exchangeServer.ActiveSyncDevices);
                                ctx.SaveChanges();
                            }
                        }
                    } catch (Exception e) {
                        Exchange(e, "An exception happened while scanning the Exchange mobile devices for " + asset.FQDN, exchangeScanResult, LogLevel.Warning);
                    }

                    // Disposed only on the success path; credentials from attempts that continue
                    // or throw are left to the garbage collector.
                    psCredentials.ForEach(c => c.Dispose());

                    // Errors collected from credentials tried earlier are cleared once a
                    // credential succeeds, so only errors from the successful attempt and its
                    // sub-scans remain in the result.
                    exchangeScanResult.ScanningTargetErrors.RemoveRange(0, earlierErrorCount);

                    exchangeScanResult.Server = exchangeServer;
                    stopAttemptingToScan = true;
                    break;
                } catch (Exception e) {
                    Exchange(e, "An exception happened while scanning the Exchange server for " + asset.FQDN, exchangeScanResult, LogLevel.Warning);
                }
            }

            if (!stopAttemptingToScan) {
                Logging.LogSection(LogSection.Exchange, LogLevel.Diagnostic, "Could not identify credentials valid for this Exchange server");
                exchangeScanResult.ScanningTargetErrors.Add("Could not identify credentials valid for this Exchange server");
            }

            scanWatch.Stop();

            // Whole seconds, truncated toward zero: 2,999 ms gives 2 and 61,500 ms gives 61.
            int scanTime = (int)(scanWatch.ElapsedMilliseconds / 1000);
            Exchange(string.Format(CultureInfo.InvariantCulture, "scanning process for Asset ID {1} ended in {0} seconds", scanTime, asset.Id), null, LogLevel.Diagnostic);

            if (exchangeScanResult.Server == null) {
                return null;
            }

            exchangeScanResult.ScanTime = scanTime;
            exchangeScanResult.Server.AssetId = asset.Id;
            exchangeScanResult.AssetUnique = assetUnique;

            using (DatabaseContext ctx = new DatabaseContext(connection)) {
                SaveAssetError(asset.Id, exchangeScanResult.ScanningTargetErrors, ctx);
                SaveLastScanData(asset.Id, exchangeScanResult, ctx);
            }

            return exchangeScanResult;
        }

        /// <summary>
        /// The function <c>Save</c> saves the data to the database.
        /// </summary>
        /// <param name="scanResult">The data that has to be saved to the database.</param>
        /// <param name="dbContext">The <c>DatabaseContext</c> within which the database context has to be queried.</param>
        public void Save(ExchangeScanResult scanResult, IDbContext dbContext) {
            // Results without timing or without a server are ignored, so nothing is deleted for a
            // failed scan.
            if ((scanResult == null) || (scanResult.ScanTime == -1) || (scanResult.Server == null)) {
                return;
            }

            Asset asset = GetAsset(scanResult.AssetUnique, dbContext);
            if (asset == null) {
                return;
            }

            // Errors are saved first because the removal saves the context and the Add only queues
            // its row. Old server data is deleted before the new server is added, keeping one
            // server row per asset.
            SaveAssetError(asset.Id, scanResult.ScanningTargetErrors, dbContext);
            DeleteOldServerData(asset.Id, scanResult.Server, dbContext);
            SaveServerData(scanResult.Server, dbContext);
            SaveLastScanData(asset.Id, scanResult, dbContext);
        }

        /// <summary>
        /// Saves the scan time for the scan to the LastScan in the database.
        /// </summary>
        /// <param name="assetId">The ID of the asset that has been scanned.</param>
        /// <param name="scanResult">The scan result containing the scan time.</param>
        /// <param name="dbContext">The <c>DatabaseContext</c> within which the database context has to be queried.</param>
        private void SaveLastScanData(int assetId, ExchangeScanResult scanResult, IDbContext dbContext) {
            // A ScanTime of -1 marks a result without timing and is never stored. Server is
            // dereferenced without a null check, so callers must pass a result with a server.
            if ((scanResult == null) || (scanResult.ScanTime == -1) || !scanResult.Server.LastScanned.HasValue) {
                return;
            }

            // Any existing Exchange row for the asset is replaced rather than updated, leaving at
            // most one such row per asset.
            LastScan lastScan = lastScanRepository.GetLastScanByAssetIdAndCode(assetId, WaitTimeType.Exchange, dbContext);
            if (lastScan != null) {
                lastScanRepository.RemoveAndSave(lastScan, dbContext);
            }

            lastScan = new LastScan {
                AssetID = assetId,
                CFGcode = (int)WaitTimeType.Exchange,
                Lasttime = scanResult.Server.LastScanned.Value.DateTime,
                Scantime = scanResult.ScanTime
            };

            lastScanRepository.AddAndSave(lastScan, dbContext);
        }

        /// <summary>
        /// Saves any errors that occurred during the scan to the AssetError in the database.
        /// </summary>
        /// <param name="assetId">The Id of the asset that has been scanned.</param>
        /// <param name="errors">The errors that occurred during the scanning process.</param>
        /// <param name="dbContext">The <c>DatabaseContext</c> within which the database context has to be queried.</param>
        private void SaveAssetError(int assetId, IReadOnlyCollection<string> errors, IDbContext dbContext) {
            // Earlier Exchange errors for the asset are always removed, so an error-free scan
            // clears them. The new errors are stored as one row with one line per error.
            IList<AssetError> assetErrors = assetErrorRepository.GetErrorsByAssetIdAndErrorType(assetId, AssetErrorType.ExchangeScanningError, dbContext);
            assetErrorRepository.RemoveAndSaveMultiple(assetErrors, dbContext);

            // The add is not saved here; it is persisted by a later save on the same context.
            if (errors.Count > 0) {
                assetErrorRepository.Add(new AssetError {
                    AssetId = assetId,
                    Errortype = AssetErrorType.ExchangeScanningError,
                    ErrorText = string.Join(Environment.NewLine, errors)
                }, dbContext);
            }
        }

        /// <summary>
        /// Deletes old data with the received asset ID.
        /// </summary>
        /// <param name="assetId">The id of the Asset.</param>
        /// <param name="server">The ExchangeServer.</param>
        /// <param name="dbContext">The <c>DatabaseContext</c> within which the database context has to be queried.</param>
        public void DeleteOldServerData(int assetId, ExchangeServer server, IDbContext dbContext) {
            // Without a new server nothing is deleted, so the stored data is kept.
            if (server == null) {
                return;
            }

            Exchange(string.Format(CultureInfo.InvariantCulture, "Deleting old Exchange server data for asset ID: {0}, if available.", assetId), null, LogLevel.Diagnostic);
            // The raw delete runs on the context's connection outside change tracking, so entities
            // already tracked by this context are not updated by it.
            Exchange((DB.Instance.ExecuteNonQuery(((DatabaseContext)dbContext).Database.Connection, "DELETE FROM ExchangeServer WHERE AssetID = @AssetId;", DB.Instance.NewDBParameter("@AssetId", assetId)) > 0) ? string.Format(CultureInfo.InvariantCulture, "Old Exchange server data for asset ID: {0}, removed from database.", assetId) : string.Format(CultureInfo.InvariantCulture, "No old Exchange server data for asset ID: {0}, found in the database.", assetId), null, LogLevel.Diagnostic);
        }

        /// <summary>
        /// Saves the server data to the database.
        /// </summary>
        /// <param name="server">The <c>ExchangeServer</c> containing the data.</param>
        /// <param name="dbContext">The <c>DatabaseContext</c> within which the database context has to be queried.</param>
        private void SaveServerData(ExchangeServer server, IDbContext dbContext) {
            Exchange("Attempting to save the Exchange server data into the database.", null, LogLevel.Diagnostic);
            exchangeServerRepository.AddAndSave(server, dbContext);
            Exchange("Saved the Exchange server data in the database.", null, LogLevel.Diagnostic);
        }

        /// <summary>
        /// This function checks whether the scanning for Exchange needs to be performed on the Asset with the received AssetId.
        /// </summary>
        /// <param name="assetId">The ID of the asset for which we need to check whether Exchange scanning needs to be performed or not.</param>
        /// <param name="waitTime">The waiting time in days between each Exchange scan.</param>
        /// <param name="dbContext">The <c>DatabaseContext</c> within which the database context has to be queried.</param>
        /// <returns>True if scanning needs to be performed, else false.</returns>
        public bool IsScanNow(int assetId, int waitTime, IDbContext dbContext) {
            // Assets with no stored server row are always scanned, whatever the wait time.
            ExchangeServer server = exchangeServerRepository.GetByAssetId(assetId, dbContext, false);
            if (server == null) {
                return true;
            }

            // A negative wait time turns off rescanning for assets already scanned, and zero
            // rescans on every call.
            if (waitTime < 0) {
                return false;
            }

            if (waitTime == 0) {
                return true;
            }

            // Due once the last scan plus the wait time lies before the database time. With a last
            // scan on the 1st and waitTime 7, a check on the 9th scans while one on the 7th skips.
            // A missing last-scan time always scans.
            if (!server.LastScanned.HasValue || (server.LastScanned.Value.AddDays(waitTime) < dateTimeService.GetDatabaseDateTime())) {
                return true;
            }

            Exchange("No need to scan Exchange because it was already scanned within the configured amount of days in configuration.", null, LogLevel.Diagnostic);
            return false;
        }

        /// <summary>
        /// This function appends the received exception message to the ScanningTargetErrors list, and logs this exception with the received message.
        /// </summary>
        /// <param name="ex">The exception whose message has to be logged.</param>
        /// <param name="message">The message which has to be logged.</param>
        /// <param name="exchangeScanResult">The exchangeScanResult where the errors have to be added into.</param>
        /// <param name="logLevel">The log level at which the exception has to be logged.</param>
        private static void Exchange(Exception ex, string message, ExchangeScanResult exchangeScanResult, LogLevel logLevel) {
            // The message, not the exception text, is added to the errors list. A null result logs
            // without recording.
            exchangeScanResult?.ScanningTargetErrors.Add(message);
            Exchange(message, ex, logLevel);
        }

        /// <summary>
        /// This function logs the received exception with the received message.
        /// </summary>
        /// <param name="message">The message which has to be logged.</param>
        /// <param name="ex">The exception whose message has to be logged.</param>
        /// <param name="logLevel">The log level at which the exception has to be logged.</param>
        private static void Exchange(string message, Exception ex, LogLevel logLevel) {
            Logging.LogSection(LogSection.Exchange, logLevel, ex, message);
        }
    }
}
