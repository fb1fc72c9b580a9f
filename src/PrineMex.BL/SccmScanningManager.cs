/*
 * Stores SCCM scan results in the asset inventory, either for a whole SCCM server scan through the
 * public SaveScanResult or for one asset through RescanAsset. A server scan is saved in stages,
 * each with its own context: first the server row, so it has an Id, then its sites matched by
 * code, then each scanned asset matched to stored SCCM assets by ResourceId. Both paths end in the
 * private SaveScanResult. It creates or merges the general Asset through SaveAsset and
 * CreateAssetFromSccmAsset, syncs MAC addresses, logs scan history, links the server's own asset
 * and reconciles software ids through GetSoftwareUni. GetSoftwareUni uses a software-unique cache
 * held in scanConfig. Scanning and credential checks are passed straight on to the service agent.
 */
namespace PrineMex.BL
{
    using EntityFramework.Toolkit;
    using PrineMex.DL;
    using PrineMex.DL.Toolkit;
    using PrineMex.Domain;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.Sccm;
    using PrineMex.IBL;
    using PrineMex.IDL;
    using PrineMex.IDL.Sccm;
    using PrineMex.IDL.Toolkit;
    using PrineMex.ISA;
    using PrineMex.Utilities;
    using PrineMex.Utilities.BaseClasses;
    using PrineMex.Utilities.Collections.Chains;
    using PrineMex.Utilities.Converters;
    using PrineMex.Utilities.Converters.Dates;
    using PrineMex.Utilities.Credentials;
    using PrineMex.Utilities.Data;
    using PrineMex.Utilities.Filters;
    using PrineMex.Utilities.ELinq;
    using PrineMex.Utilities.HttpClient;
    using PrineMex.Utilities.Logging;
    using PrineMex.Utilities.MacAddresses;
    using PrineMex.Utilities.Strings;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Keeps no mutable state of its own. The state it shares lives in the database and in
    /// scanConfig, whose software-unique cache and lock are written by GetSoftwareUni and may be
    /// used by other scans at the same time.
    /// </summary>
    public class SccmScanningManager : ISccmScanningManager
    {
        private readonly ISccmServiceAgent sccmServiceAgent;
        private readonly IAssetRepository assetRepository;
        private readonly ISccmServerRepository sccmServerRepository;
        private readonly ISccmSiteRepository sccmSiteRepository;
        private readonly ISccmAssetRepository sccmAssetRepository;
        private readonly IOperatingSystemRepository operatingSystemRepository;
        private readonly IAssetCustomRepository assetCustomRepository;
        private readonly ISoftwareManager softwareManager;
        /// <summary>
        /// Supplies the MAKEACTIVE setting, credentials, the MAC blacklist filter, IP locations,
        /// site id, server name and the shared software-unique cache.
        /// </summary>
        private readonly IScanConfig scanConfig;
        /// <summary>
        /// Each save stage opens its own ContextManager from this factory, so work saved by an
        /// earlier stage stays saved if a later stage throws.
        /// </summary>
        private readonly IDbContextFactory dbContextFactory;
        /// <summary>
        /// Used for raw commands on a context's connection: scan history, the post-insert asset
        /// update and software-unique key lookups.
        /// </summary>
        private readonly IDB db;
        private readonly IDateTimeService dateTimeService;

        public SccmScanningManager(
            ISccmServiceAgent sccmServiceAgent,
            IAssetRepository assetRepository,
            ISccmServerRepository sccmServerRepository,
            ISccmSiteRepository sccmSiteRepository,
            ISccmAssetRepository sccmAssetRepository,
            IOperatingSystemRepository operatingSystemRepository,
            IAssetCustomRepository assetCustomRepository,
            ISoftwareManager softwareManager,
            IScanConfig scanConfig,
            IDbContextFactory dbContextFactory,
            IDB db,
            IDateTimeService dateTimeService)
        {
            // Every dependency is required; a null argument throws ArgumentNullException naming
            // that parameter, so the manager can never be built half-wired.
            this.sccmServiceAgent = sccmServiceAgent ?? throw new ArgumentNullException(nameof(sccmServiceAgent));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.sccmServerRepository = sccmServerRepository ?? throw new ArgumentNullException(nameof(sccmServerRepository));
            this.sccmSiteRepository = sccmSiteRepository ?? throw new ArgumentNullException(nameof(sccmSiteRepository));
            this.sccmAssetRepository = sccmAssetRepository ?? throw new ArgumentNullException(nameof(sccmAssetRepository));
            this.operatingSystemRepository = operatingSystemRepository ?? throw new ArgumentNullException(nameof(operatingSystemRepository));
            this.assetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
            this.softwareManager = softwareManager ?? throw new ArgumentNullException(nameof(softwareManager));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Only scans; the result is not stored until it is passed to SaveScanResult.
        /// </summary>
        public SccmScanResult Scan(string target, List<SystemCredential> credentials)
        {
            return this.sccmServiceAgent.Scan(target, credentials);
        }

        public bool RescanAsset(int assetId)
        {
            this.LogRescanSection($"Rescanning asset with id = {assetId}", null, LogLevel.Debug);

            try
            {
                // Only assets with a stored SCCM record can be rescanned; a plain asset id with no
                // SCCM row ends here with false.
                var sccmAsset = this.sccmAssetRepository.FindByAssetId(assetId);
                if (sccmAsset == null)
                {
                    this.LogRescanSection($"Asset with id = {assetId} is not an SCCM asset.", null, LogLevel.Debug);

                    return false;
                }

                // Uses every LSInventory credential, ordered by LastChanged ascending so the
                // oldest-changed credential comes first in the list handed to the agent.
                var credentials = this.scanConfig.CredentialManager
                    .GetCredentialsForType(CredentialType.LSInventory)
                    .OrderBy(x => x.LastChanged)
                    .Select(x => x.ToSystemCredential())
                    .ToList();

                // The rescan targets the server, site code and ResourceId saved at the last scan,
                // so a record whose site was deleted or moved still points at its old location.
                var scanResult = this.sccmServiceAgent.RescanAsset(
                    sccmAsset.SccmSite.SccmServer.ServerName,
                    sccmAsset.SccmSite.Code,
                    sccmAsset.ResourceId,
                    credentials);

                // Any target error aborts the rescan without touching the database.
                if (scanResult.ScanningTargetErrors.Any())
                {
                    return false;
                }

                // The asset is looked up across all returned sites by ResourceId, since the agent
                // result is shaped like a full server scan; a null server or site list gives null
                // and the false branch below.
                var sccmAssetResult = scanResult.SccmServer?.SccmSites?
                    .SelectMany(x => x.SccmAssets)
                    .FirstOrDefault(y => y.ResourceId == sccmAsset.ResourceId);

                if (sccmAssetResult == null)
                {
                    this.LogRescanSection($"Asset with SCCM identifier {sccmAsset.ResourceId} could not be found in result!", null, LogLevel.Debug);

                    return false;
                }

                // SaveAssetScanResult logs and rethrows its own failures; the catch below turns
                // them, like any other exception here, into a false result.
                return this.SaveAssetScanResult(scanResult, sccmAssetResult, sccmAsset);
            }
            catch (Exception e)
            {
                Logging.LogSection(
                    LogSection.DBG_SCANASSET,
                    LogLevel.Error,
                    e,
                    $"An error occured while rescanning an SCCM asset with id = {assetId}.");

                return false;
            }
        }

        private bool SaveAssetScanResult(SccmScanResult sccmScanResult, SccmAsset rescannedAsset, SccmAsset dbAsset)
        {
            // Also repeats the target-error check, so the method stays guarded when it is called
            // with a result that has errors.
            if (sccmScanResult?.SccmServer == null ||
                !sccmScanResult.ScanningTargetErrors.IsNullOrEmpty() ||
                dbAsset == null ||
                rescannedAsset == null)
            {
                return false;
            }

            // MAKEACTIVE defaults to true when the server settings cache or this server's entry is
            // missing.
            bool makeActive = this.scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;

            try
            {
                // The whole rescan is saved in this one context and committed by the SaveChanges
                // at the end, unlike the server-scan path that commits per stage.
                using (var contextManager = new ContextManager(this.dbContextFactory))
                {
                    // The stored record keeps its identity and links; only scanned data is copied
                    // onto it.
                    rescannedAsset.CopyScanDataTo(dbAsset);

                    // Scripted parameter entries are dropped before the software lists are
                    // compared, so they are never stored as software.
                    rescannedAsset.SccmSoftwares = rescannedAsset.SccmSoftwares.Where(s => s.IsNotParamScript()).ToList();

                    // LastScanDate and the scanDate passed on below come from two separate
                    // database time calls, so they can differ slightly.
                    dbAsset.LastScanDate = this.dateTimeService.GetDatabaseDateTime();

                    // Both helpers make the stored record's child lists match the rescanned ones:
                    // stored items with no similar scanned item are deleted and unmatched scanned
                    // items are added.
                    SaveNetworkAdapters(dbAsset, rescannedAsset.SccmNetworkAdapters, contextManager.Context);
                    SaveSoftwares(dbAsset, rescannedAsset.SccmSoftwares, contextManager.Context);

                    // An SCCM record not yet linked to an asset has no AssetId and is skipped
                    // here; the private SaveScanResult links it later in this method.
                    if (makeActive && dbAsset.AssetId.HasValue)
                    {
                        this.LogRescanSection($"Asset with id: = {dbAsset.AssetId.Value} has a new state = ACTIVE.", null, LogLevel.Debug);

                        this.assetCustomRepository.SetAssetCustomState(
                            dbAsset.AssetId.Value,
                            AssetCustomStateEnum.Active,
                            contextManager.Context);
                    }

                    // Called with the shared context, so this save is part of the same context and
                    // its changes.
                    this.sccmAssetRepository.UpdateAndSave(dbAsset, contextManager.Context);

                    // A server missing from the database falls back to a clone of the scanned
                    // server; it is not added here, so only SaveScanResult's edits decide whether
                    // it gets stored.
                    var updatedDbSccmServer =
                        this.sccmServerRepository.GetByNameAndDomain(
                            sccmScanResult.SccmServer.ServerName,
                            sccmScanResult.SccmServer.Domain,
                            FetchType.None,
                            contextManager.Context) ??
                        sccmScanResult.SccmServer.Clone();

                    var scanDate = this.dateTimeService.GetDatabaseDateTime();
                    var antiviruses = this.softwareManager.GetAntivirusList(contextManager.Context);
                    // MAC addresses added to a MacAddressCollection pass through this chain:
                    // MacAddressConverter first, then a FilteredChain using the inverse of
                    // MacAddressBlackListFilter, then an OrderedSetChain.
                    var macAddressChain = new ConverterChain<string>(
                        new MacAddressConverter(),
                        new FilteredChain<string>(
                            new InvertedFilter<string>(this.scanConfig.MacAddressBlackListFilter), 
                            new OrderedSetChain<string>()));

                    // The raw connection of the same context is passed so scan history and
                    // software-unique lookups run on that connection.
                    this.SaveScanResult(
                        updatedDbSccmServer,
                        contextManager.Context,
                        scanDate,
                        makeActive,
                        dbAsset,
                        rescannedAsset,
                        macAddressChain,
                        antiviruses,
                        sccmScanResult.SccmServer,
                        ((DatabaseContext)contextManager.Context).Database.Connection);

                    contextManager.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Logging.LogSection(
                    LogSection.DBG_SCANASSET,
                    LogLevel.Error,
                    e,
                    "An error occured while saving SCCM scan.");

                // Logged and rethrown; RescanAsset catches it and returns false.
                throw;
            }

            return true;
        }

        /// <summary>
        /// Passed straight to the service agent; nothing is stored.
        /// </summary>
        public CredentialCheckResult IsValidCredential(string targetName, SystemCredential credential)
        {
            return this.sccmServiceAgent.IsValidCredential(targetName, credential);
        }

        /// <summary>
        /// Saves SCCM server scan including all the found SCCM assets.
        /// </summary>
        /// <param name="scan">SCCM server scan result to save</param>
        public bool SaveScanResult(SccmScanResult scan)
        {
            // A result without a server, or with any target errors, is not stored at all and gives
            // false.
            if (scan?.SccmServer == null ||
                !scan.ScanningTargetErrors.IsNullOrEmpty())
            {
                return false;
            }

            bool makeActive = this.scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;

            try
            {
                var scanDate = this.dateTimeService.GetDatabaseDateTime();
                // The server is matched by name and domain; an unknown server becomes a clone of
                // the scanned one with Id 0, which the insert branch below relies on.
                var sccmServer =
                this.sccmServerRepository.GetByNameAndDomain(
                    scan.SccmServer.ServerName,
                    scan.SccmServer.Domain,
                    FetchType.None) ?? scan.SccmServer.Clone();

                sccmServer.LastScanDate = scanDate;

                // Loads the stored sites so SaveSccmSites can match them by code; a new server has
                // none to load.
                if (sccmServer.Id > 0)
                {
                    sccmServer.SccmSites.AddRange(this.sccmSiteRepository.GetSitesByServer(sccmServer.Id));
                }

                using (var contextManager = new ContextManager(this.dbContextFactory))
                {
                    // With change detection off, the context sees only what is marked explicitly
                    // through Add, Edit, Attach and Remove, which is why each change in this file
                    // is marked by hand.
                    contextManager.DisableChangeDetection();
                    if (sccmServer.Id == 0)
                    {
                        contextManager.Context.Set<SccmServer>().Add(sccmServer);

                        this.LogRescanSection($"Adding SCCM server {sccmServer.ServerName}", null, LogLevel.Debug);
                    }
                    else
                    {
                        contextManager.Context.Edit(sccmServer);
                    }

                    // Saved at once so a new server gets its generated Id before sites and assets
                    // reference it through SccmServerId.
                    contextManager.Context.SaveChanges();
                }

                // Sites must be saved before assets, because SaveSccmAssets skips any scanned site
                // that has no stored match in sccmServer.SccmSites.
                this.SaveSccmSites(scan, sccmServer);

                // Each asset commits in its own context, so an exception partway leaves the
                // earlier assets saved and the rest unsaved.
                this.SaveSccmAssets(scan, sccmServer, scanDate, makeActive);

                return true;
            }
            catch (Exception e)
            {
                Logging.LogSection(
                    LogSection.DBG_SCANASSET,
                    LogLevel.Error,
                    e,
                    "An error occured while saving SCCM scan.");

                throw;
            }
        }

        /// <summary>
        /// SCCM Servers may have many SCCM sites. Adds new SCCM sites and updates existing 
        ///	ones. Deletes SCCM sites in database that are not found in scan result.
        /// </summary>
        /// <param name="scan">SCCM server scan result containing the SCCM sites</param>
        /// <param name="sccmServer">SCCM server from database</param>
        private void SaveSccmSites(SccmScanResult scan, SccmServer sccmServer)
        {
            // Runs in a fresh context; the sites loaded earlier are not tracked by it, so each one
            // is marked explicitly.
            using (var contextManager = new ContextManager(this.dbContextFactory))
            {
                contextManager.DisableChangeDetection();

                foreach (var scanSite in scan.SccmServer.SccmSites)
                {
                    // Site codes identify sites within a server; FirstOrDefault takes the first
                    // stored site with the code if several share it.
                    var dbSite = sccmServer.SccmSites.FirstOrDefault(x => x.Code == scanSite.Code);

                    if (dbSite == null)
                    {
                        this.LogRescanSection($"Adding SCCM site {scanSite.Code}", null, LogLevel.Debug);

                        // A clone is stored rather than the scanned site, and it is added to
                        // sccmServer.SccmSites so SaveSccmAssets can find it by code after the
                        // save below.
                        dbSite = scanSite.Clone();
                        dbSite.SccmServerId = sccmServer.Id;

                        contextManager.Context.Set<SccmSite>().Add(dbSite);

                        sccmServer.SccmSites.Add(dbSite);
                    }
                    else
                    {
                        // Only these four fields are refreshed on an existing site; its Id and
                        // server link stay as stored.
                        dbSite.BuildNumber = scanSite.BuildNumber;
                        dbSite.Name = scanSite.Name;
                        dbSite.Status = scanSite.Status;
                        dbSite.Version = scanSite.Version;

                        contextManager.Context.Edit(dbSite);
                    }
                }

                // Example: stored codes {A, B} and scanned {B, C} give B updated, C added and A
                // deleted. Sites added above carry scanned codes, so they are never in the delete
                // list.
                string[] remoteSccmSitesCodes = scan.SccmServer.SccmSites.Select(x => x.Code).ToArray();

                var sccmSitesForDelete = sccmServer.SccmSites
                    .Where(x => !remoteSccmSitesCodes.Contains(x.Code))
                    .ToList();

                foreach (var site in sccmSitesForDelete)
                {
                    this.LogRescanSection($"Removing SCCM site {site.Code}", null, LogLevel.Debug);

                    // Attach comes first because this context does not track the loaded site, and
                    // Entity Framework refuses to Remove an untracked entity.
                    contextManager.Context.Set<SccmSite>().Attach(site);
                    contextManager.Context.Set<SccmSite>().Remove(site);
                }

                contextManager.Context.SaveChanges();
            }
        }

        /// <summary>
        /// SCCM Servers and SCCM Sites may have many SCCM Assets. Adds new SCCM Assets 
        /// and updates existing ones.
        /// </summary>
        /// <param name="scan">SCCM scan result</param>
        /// <param name="sccmServer">SCCM server from database</param>
        /// <param name="scanDate">Date when scan was performed</param>
        /// <param name="makeActive">System setting MAKEACTIVE</param>
        private void SaveSccmAssets(SccmScanResult scan, SccmServer sccmServer, DateTime scanDate, bool makeActive)
        {
            // Built once and shared by every asset in this scan; see the same chain in
            // SaveAssetScanResult.
            var macAddressChain = new ConverterChain<string>(
                new MacAddressConverter(),
                new FilteredChain<string>(
                    new InvertedFilter<string>(this.scanConfig.MacAddressBlackListFilter),
                    new OrderedSetChain<string>()));

            // Loaded once per scan and used to flag antivirus software on each asset.
            var antiviruses = this.softwareManager.GetAntivirusList();

            // ToDictionary throws if two stored assets share a ResourceId. Assets inserted in the
            // loop below are added to it, so a resource reported twice is updated, not inserted again.
            var dbAssetsDictionary = this.sccmAssetRepository.GetAssetsByServer(sccmServer.Id).ToDictionary(k => k.ResourceId, v => v);

            foreach (var scanSite in scan.SccmServer.SccmSites)
            {
                // Normally found because SaveSccmSites added every scanned code; a scanned site
                // without a stored match is skipped with all its assets.
                var dbsite = sccmServer.SccmSites.FirstOrDefault(x => x.Code == scanSite.Code);

                if (dbsite == null)
                {
                    continue;
                }

                foreach (var rescannedAsset in scanSite.SccmAssets)
                {
                    // One context per asset, so each asset's changes are committed on their own by
                    // the SaveChanges at the end of the block.
                    using (var contextManager = new ContextManager(this.dbContextFactory))
                    {
                        var connection = ((DatabaseContext)contextManager.Context).Database.Connection;

                        contextManager.DisableChangeDetection();

                        // Same filter as in the rescan path, applied before any comparison with
                        // stored software.
                        rescannedAsset.SccmSoftwares = rescannedAsset.SccmSoftwares.Where(s => s.IsNotParamScript()).ToList();

                        if (dbAssetsDictionary.TryGetValue(rescannedAsset.ResourceId, out var existingDbAsset))
                        {
                            // The ResourceId stays the key when a device moves between sites of
                            // the same server, so the stored record is kept and only re-pointed to
                            // the new site.
                            if (existingDbAsset.SccmSiteId != dbsite.Id)
                            {
                                this.LogRescanSection(
                                    $"Asset with Domain/Name/Ip {existingDbAsset.FullDomainName} changed sites, old sitecode id = {existingDbAsset.SccmSiteId}, new id = {dbsite.Id}",
                                    null,
                                    LogLevel.Debug);

                                existingDbAsset.SccmSiteId = dbsite.Id;
                            }

                            // The stored record is updated in place and marked for update; the
                            // scanned object itself is not stored.
                            rescannedAsset.CopyScanDataTo(existingDbAsset);
                            existingDbAsset.LastScanDate = scanDate;

                            contextManager.Context.Edit(existingDbAsset);

                            // Runs with this context before the adapter and software comparisons
                            // below, which compare against the stored record's child lists.
                            this.sccmAssetRepository.FillSccmAssetChildren(existingDbAsset, contextManager.Context);
                        }
                        else
                        {
                            this.LogRescanSection($"Adding SCCM asset with Domain/Name/Ip {rescannedAsset.FullDomainName}", null, LogLevel.Debug);

                            // For a new resource the scanned object itself becomes the stored
                            // record.
                            existingDbAsset = rescannedAsset;
                            existingDbAsset.LastScanDate = scanDate;
                            existingDbAsset.SccmSiteId = dbsite.Id;

                            dbsite.SccmAssets.Add(existingDbAsset);

                            contextManager.Context.Set<SccmAsset>().Add(existingDbAsset);

                            // Saved immediately so the new record has an Id before adapters and
                            // software are given it as SccmAssetId.
                            contextManager.SaveChanges();
                            dbAssetsDictionary[existingDbAsset.ResourceId] = existingDbAsset;
                        }

                        SaveNetworkAdapters(existingDbAsset, rescannedAsset.SccmNetworkAdapters, contextManager.Context);

                        SaveSoftwares(existingDbAsset, rescannedAsset.SccmSoftwares, contextManager.Context);

                        // Creates or merges the matching general Asset and its software for this
                        // record, in the same context.
                        this.SaveScanResult(
                            sccmServer,
                            contextManager.Context,
                            scanDate,
                            makeActive,
                            existingDbAsset,
                            rescannedAsset,
                            macAddressChain,
                            antiviruses,
                            scan.SccmServer,
                            connection);

                        contextManager.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Saves an SCCM asset with all its collections.
        /// </summary>
        /// <param name="sccmServer">SCCM Server from database</param>
        /// <param name="context">Database context</param> 
        /// <param name="scanDate">Date when scan was performed</param>
        /// <param name="makeActive">System setting MAKEACTIVE</param>
        /// <param name="dbAsset">SCCM Asset from database</param>
        /// <param name="rescannedAsset">SCCM Asset from rescanning</param>
        /// <param name="macAddressChain">MAC address chain</param>
        /// <param name="antiviruses">Link list of antiviruses</param>
        /// <param name="rescannedSccmServer">SCCM server from rescanning</param>
        /// <param name="sqlConnection">The database connection in the current context</param>
        private void SaveScanResult(
            SccmServer sccmServer,
            IDbContext context,
            DateTime scanDate,
            bool makeActive,
            SccmAsset dbAsset,
            SccmAsset rescannedAsset,
            IChain<string> macAddressChain,
            IList<SysAntivirus> antiviruses,
            SccmServer rescannedSccmServer, 
            IDbConnection sqlConnection)
        {
            try
            {
                // Every MAC the scan reports is added through the chain, so the collection may end
                // up with fewer entries than were reported.
                var macAddresses = new MacAddressCollection(macAddressChain);

                foreach (var mac in rescannedAsset.GetMacAddresses())
                {
                    macAddresses.AddLast(mac);
                }
                
                // The lambda defers building the candidate asset to SaveAsset, which can turn a
                // null candidate into a null result.
                var asset = this.SaveAsset(
                    dbAsset.Id,
                    dbAsset.Asset,
                    () => this.CreateAssetFromSccmAsset(rescannedAsset, scanDate, macAddresses),
                    context,
                    makeActive,
                    scanDate);

                // A null result means the scan data was not good enough to create or update an
                // asset. In that case nothing more is saved and an existing asset is kept as it is.
                if (asset == null)
                {
                    return;
                }

                // Writes its record on the raw connection passed in, not through the context.
                var scanHistory = new ScanHistory(db, this.scanConfig, this.dateTimeService);
                // Links the SCCM record to the general asset; in the rescan path the record was
                // already saved earlier, so this link is committed with the final SaveChanges.
                dbAsset.AssetId = asset.Id;

                // Runs after SaveAsset so the scan timestamps and the SCCM flag apply to both new
                // and merged assets.
                this.FillAssetCommonFields(asset, scanDate);

                context.Edit(asset);
                SaveMacAddresses(asset, macAddresses, context);

                scanHistory.LogScan(asset.Id, ScanMethod.SCCM, String.Empty, scanDate, sqlConnection);

                // When the scanned device's name and domain match the SCCM server's own,
                // case-insensitively, that asset is the server's inventory asset; it is only
                // re-marked when the link actually changes.
                if (string.Equals(rescannedAsset.Name, rescannedSccmServer.ServerName, StringComparison.InvariantCultureIgnoreCase) &&
                    string.Equals(rescannedAsset.ResourceDomainORWorkgroup, rescannedSccmServer.Domain, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (sccmServer.AssetId != asset.Id)
                    {
                        this.LogRescanSection(
                            $"Asset unique ({asset.AssetUnique}, id = {asset.Id}) is the Local Inventory server: {sccmServer.ServerName}",
                            null,
                            LogLevel.Debug);

                        sccmServer.AssetId = asset.Id;

                        context.Edit(sccmServer);
                    }
                }

                // Everything above (asset, MACs, history, server link) is still saved for assets
                // already scanned by LS; only the software inventory is left to LS.
                if ((asset.ScannedBy & ScannedBy.LS) == ScannedBy.LS)
                {
                    // LS and SCCM assets use the same asset inventory tables
                    return;
                }

                this.LogRescanSection(
                    $"Saving software for SCCM asset {asset.AssetUnique} with id = {asset.Id}",
                    null,
                    LogLevel.Debug);

                // The ids already linked to the asset; the loop adds to this list, so it becomes
                // the union of stored and newly added ids.
                var assetSoftwaresIds = this.softwareManager.GetCurrentSoftware(asset, context);
                var processedAssetSoftwaresIds = new List<int>(assetSoftwaresIds.Count);
                // Antivirus rows are rebuilt from scratch: all are removed here and those still
                // installed are re-added in the loop.
                this.softwareManager.RemoveAntivirusFromAsset(asset.Id, context);

                // Iterates the stored record's software list, which the earlier SaveSoftwares call
                // made to match the scan.
                foreach (var rescannedAssetSoftware in dbAsset.SccmSoftwares)
                {
                    var softId = 0;
                    OsSoftware osSoftware = null;

                    // Linux names carry version, release and architecture, so the parsed base name
                    // is used for the software-unique lookup instead of the raw name.
                    if (asset.Assettype == AssetTypes.LINUX_COMPUTER)
                    {
                        osSoftware = ReadOsSoftware(rescannedAssetSoftware.DisplayName, rescannedAssetSoftware.Version);

                        if (osSoftware == null)
                        {
                            Logging.LogSection(
                                LogSection.DBG_SCANASSET,
                                LogLevel.Warning,
                                "Cannot recognize Linux distribution " + rescannedAssetSoftware.DisplayName);
                        }
                        else
                        {
                            // Within this branch the type is Linux, so the last argument is false
                            // and the publisher never becomes part of the cache key.
                            softId = this.GetSoftwareUni(
                                osSoftware.Name,
                                rescannedAssetSoftware.Publisher,
                                asset,
                                sqlConnection,
                                asset.Assettype == AssetTypes.COMPUTER);
                        }
                    }
                    else
                    {
                        // Non-Linux names are cleaned using their version before the lookup.
                        string softwareNameToStore = MyStrings.CleanSoftwareName(
                            rescannedAssetSoftware.DisplayName,
                            rescannedAssetSoftware.Version);

                        softId = this.GetSoftwareUni(
                            softwareNameToStore,
                            rescannedAssetSoftware.Publisher,
                            asset,
                            sqlConnection,
                            asset.Assettype == AssetTypes.COMPUTER);
                    }

                    // Compared upper-cased, so "Defender" and "DEFENDER" both match the same
                    // antivirus entry.
                    if (antiviruses.Any(l => l.Software.ToUpper() == rescannedAssetSoftware.DisplayName.ToUpper()))
                    {
                        this.LogRescanSection(
                            $"Saving {rescannedAssetSoftware.DisplayName} as an antivirus for SCCM asset with id = {asset.Id}",
                            null,
                            LogLevel.Debug);

                        context.Set<Antivirus>().Add(
                            new Antivirus { AssetID = asset.Id, DisplayName = rescannedAssetSoftware.DisplayName, LastChanged = scanDate });
                    }

                    processedAssetSoftwaresIds.Add(softId); // keep track of software in task for later cleanup          

                    // only add software if not already known
                    if (!assetSoftwaresIds.Contains(softId))
                    {
                        AddSoftwareToAssetByAssetType(asset, softId, rescannedAssetSoftware, osSoftware, context);

                        assetSoftwaresIds.Add(softId);
                    }
                }

                // Example: stored ids {1, 2} and a scan giving 2 and 3 add 3 and leave processed
                // {2, 3}; the list is now {1, 2, 3}, so 1 is removed as no longer installed.
                var unprocessedAssetSoftwaresIds = assetSoftwaresIds.Except(processedAssetSoftwaresIds).ToArray();

                if (unprocessedAssetSoftwaresIds.Any())
                {
                    this.softwareManager.RemoveSoftware(asset, unprocessedAssetSoftwaresIds, context);
                }
            }
            catch (Exception e)
            {
                e.GetBaseException();

                throw;
            }
        }

        /// <summary>
        /// Saves an asset to database or returns it if it already exists. Does not save the changes to database.
        /// </summary>
        /// <param name="dbAssetId">Id of the SCCM asset from database</param>
        /// <param name="dbAsset">Asset object from database</param>
        /// <param name="factory">Creates a new asset object from current SCCM asset from the client</param>
        /// <param name="context">Database context</param>
        /// <param name="makeActive">System setting MAKEACTIVE</param>
        /// <param name="scanDate">Date when scan was performed</param>
        /// <returns>Saved asset</returns>
        private Asset SaveAsset(
            int dbAssetId, 
            Asset dbAsset, 
            Func<Asset> factory, 
            IDbContext context,
            bool makeActive,
            DateTime scanDate)
        {
            Asset dbResult = null;
            // The factory always runs, even when dbAsset is set. The fields of its result are
            // merged into the existing asset below. Without a result the existing asset is kept.
            var asset = factory();

            // The factory gives null when the SCCM data is unusable, so no asset is created or
            // changed.
            if (asset == null)
            {
                return null;
            }

            // Matching order: the asset already linked to the SCCM record, then one with the same
            // AssetUnique, then one with the same MAC when the candidate has a non-blank MAC. Only
            // when all three miss is a new asset inserted.
            var result =
                dbAsset ??
                this.assetRepository.GetAssetByAssetUnique(asset.AssetUnique, context) ??
                (!string.IsNullOrWhiteSpace(asset.Mac) ? this.assetRepository.GetAssetByMacAddress(asset.Mac, context) : null);

            if (result != null)
            {
                // Tells GetValueToAssign whether LS has scanned this asset, so SCCM data can be
                // weighed against LS data field by field.
                var lsscancompleted = (result.ScannedBy & ScannedBy.LS) == ScannedBy.LS;

                // Fields with their own lock flag pass that lock plus the LS flag; the other
                // fields pass the LS flag in the lock position and false after it.
                result.AssetName = Utils.GetValueToAssign(result.AssetName, asset.AssetName, result.AssetNameLock, lsscancompleted);
                result.Assettype = Utils.GetValueToAssign(result.Assettype, asset.Assettype, result.AssetTypeLock, lsscancompleted);
                result.Domain = Utils.GetValueToAssign(result.Domain, asset.Domain, lsscancompleted, false);
                result.IPAddress = Utils.GetValueToAssign(result.IPAddress, asset.IPAddress, lsscancompleted, false);
                result.IPNumeric = Utils.GetValueToAssign(result.IPNumeric, asset.IPNumeric, lsscancompleted, false);
                result.SiteID = Utils.GetValueToAssign(result.SiteID, asset.SiteID, lsscancompleted, false);
                result.Mac = Utils.GetValueToAssign(result.Mac, asset.Mac, lsscancompleted, false);
                result.Description = Utils.GetValueToAssign(result.Description, asset.Description, result.Descriptionlock, lsscancompleted);
                result.OScode = Utils.GetValueToAssign(result.OScode, asset.OScode, lsscancompleted, false);
                result.Version = Utils.GetValueToAssign(result.Version, asset.Version, lsscancompleted, false);
                result.Memory = Utils.GetValueToAssign(result.Memory, asset.Memory, lsscancompleted, false);
                result.NrProcessors = Utils.GetValueToAssign(result.NrProcessors, asset.NrProcessors, lsscancompleted, false);

                // Custom fields merge only when both sides have a custom row, and only the first
                // row of each is used; CreateAssetFromSccmAsset always builds exactly one.
                if (result.AssetCustom?.Any() == true &&
                    asset.AssetCustom?.Any() == true)
                {
                    var assetCustom = result.AssetCustom[0];
                    var scannedCustomAsset = asset.AssetCustom[0];

                    // With MAKEACTIVE the stored state takes the scanned one, which
                    // CreateAssetFromSccmAsset always sets to Active.
                    if (makeActive)
                    {
                        assetCustom.State = scannedCustomAsset.State;
                    }

                    assetCustom.Manufacturer = Utils.GetValueToAssign(assetCustom.Manufacturer, scannedCustomAsset.Manufacturer, assetCustom.ManufacturerLock, lsscancompleted);
                    assetCustom.Model = Utils.GetValueToAssign(assetCustom.Model, scannedCustomAsset.Model, assetCustom.ModelLock, lsscancompleted);
                    assetCustom.Serialnumber = Utils.GetValueToAssign(assetCustom.Serialnumber, scannedCustomAsset.Serialnumber, assetCustom.SerialnumberLock, lsscancompleted);
                    assetCustom.Location = Utils.GetValueToAssign(assetCustom.Location, scannedCustomAsset.Location, assetCustom.LocationLock, lsscancompleted);
                    assetCustom.Lastchanged = scanDate;
                }

                context.Edit(result);

                // remove all operating systems from this asset because they may have changed
                this.operatingSystemRepository.RemoveBy(x => x.AssetId == result.Id, context);

                // add the new operating systems
                foreach (var o in asset.Operatingsystems)
                {
                    // Operating systems are replaced rather than merged, so each is re-pointed to
                    // the stored asset's Id after the old rows were removed.
                    o.AssetId = result.Id;
                    context.Set<Operatingsystem>().Add(o);
                }

                dbResult = result;
            }
            else
            {
                // The candidate is stored as is; indexing [0] relies on CreateAssetFromSccmAsset
                // always adding one custom row and one operating system.
                dbResult = asset;

                this.LogRescanSection($"Saving new asset {dbResult.AssetUnique} with id = {dbAssetId}", null, LogLevel.Debug);

                context.Set<Asset>().Add(dbResult);
                context.Set<AssetCustom>().Add(dbResult.AssetCustom[0]);
                context.Set<Operatingsystem>().Add(dbResult.Operatingsystems[0]);

                // Saved here, unlike the merge branch, so the asset gets its generated Id for the
                // statement below and for callers that link to it.
                context.SaveChanges();

                this.FillAssetCommonFields(dbResult.Id, context);
            }

            return dbResult;
        }

        /// <summary>
        /// Creates a new asset by copying some attributes from SCCM asset. 
        ///	Does not save the asset to database.
        /// </summary>
        /// <param name="sccmAsset">Data object representing a SCCM Generic Computer asset</param>
        /// <param name="scanDate">Date when scan was performed</param>
        /// <param name="macAddresses">Collection of MAC domain objects</param>
        /// <returns>Asset database object</returns>
        private Asset CreateAssetFromSccmAsset(SccmAsset sccmAsset, DateTime scanDate, MacAddressCollection macAddresses)
        {
            // Nothing is created from records whose asset data is not valid.
            if (!sccmAsset.HasValidAssetData())
            {
                return null;
            }

            // A non-computer device has no domain or name in its AssetUnique, so it is only
            // created when at least one MAC survived the chain.
            if (sccmAsset.AssetType != AssetTypes.COMPUTER &&
                !macAddresses.Any())
            {
                return null;
            }

            // LocationID is -1 when IP locations are not configured, give no value, or give 0.
            // OScode is filled only for computers, and memory and processor counts stay null when
            // SCCM did not report them.
            var result = new Asset
            {
                AssetName = sccmAsset.Name,
                IPAddress = sccmAsset.IpAddress,
                IPNumeric = sccmAsset.IpNumeric,
                Mac = sccmAsset.GetMacAddress(),
                AssetMacAddresses = sccmAsset.GetMacAddresses().Select(x => new AssetMacAddress { Mac = x }).ToList(),
                OScode = sccmAsset.AssetType == AssetTypes.COMPUTER ? sccmAsset.OsVersion : null,
                Memory = sccmAsset.TotalPhysicalMemory != null ? (decimal?)sccmAsset.TotalPhysicalMemory : null,
                NrProcessors = sccmAsset.NumberOfProcessors != null ? (decimal?)sccmAsset.NumberOfProcessors : null,
                Assettype = sccmAsset.AssetType,
                Firstseen = scanDate,
                AssetTypeLock = false,
                AssetCustom = new List<AssetCustom>
                    {
                        new AssetCustom
                        {
                            State = (int)AssetCustomStateEnum.Active
                        }
                    },
                ManualMAC = false,
                LocationID = this.scanConfig.TsysIPLocations?.GetLocationIdForIp(sccmAsset.IpAddress) is int locationId && locationId != 0 ? locationId : -1,
            };

            result.AssetCustom[0].Manufacturer = sccmAsset.PcManufacturer;
            result.AssetCustom[0].Model = sccmAsset.PcModel;
            result.AssetCustom[0].Serialnumber = sccmAsset.BiosSerialNumber;

            // Only computers use domain and name in their AssetUnique; other types rely on MAC and
            // IP alone.
            if (sccmAsset.AssetType == AssetTypes.COMPUTER)
            {
                // A blank domain or workgroup is stored as "WORKGROUP", so machines without one
                // still get a stable AssetUnique.
                result.Domain = string.IsNullOrWhiteSpace(sccmAsset.ResourceDomainORWorkgroup) ? "WORKGROUP" : sccmAsset.ResourceDomainORWorkgroup;

                result.AssetUnique = Asset.CreateAssetUnique(
                    result.Assettype, 
                    result.Domain, 
                    sccmAsset.Name, 
                    result.Mac, 
                    result.IPAddress, 
                    string.Empty, 
                    string.Empty, 
                    string.Empty, 
                    string.Empty);             
            }
            else
            {
                result.AssetUnique = Asset.CreateAssetUnique(
                    result.Assettype, 
                    string.Empty, 
                    string.Empty, 
                    result.Mac, 
                    result.IPAddress, 
                    string.Empty, 
                    string.Empty, 
                    string.Empty, 
                    string.Empty);
            }

            // Exactly one operating system row is built; SaveAsset uses it as Operatingsystems[0]
            // for a new asset.
            result.Operatingsystems.Add(new Operatingsystem
            {
                Caption = sccmAsset.OperatingSystemNameandVersion,
                SerialNumber = sccmAsset.OsSerialNumber,
                Version = sccmAsset.OsVersion,
                Lastchanged = scanDate
            });

            return result;
        }

        /// <summary>
        /// Updates an asset to an asset list level by adding before-insert trigger changes.
        /// Does not save changes to database.
        /// </summary>
        /// <param name="asset">Asset object</param>
        /// <param name="scanDate">Date when scan was performed</param>
        private void FillAssetCommonFields(Asset asset, DateTime scanDate)
        {
            // All four timestamps get the same scan date, so they agree for this scan.
            asset.Lastseen = scanDate;
            asset.Lasttried = scanDate;
            asset.LastSaved = scanDate;
            asset.LastChanged = scanDate;
            asset.Scanserver = this.scanConfig.ThisServer;
            asset.ServiceVersion = this.scanConfig.ServiceVersion;
            asset.LastSccmScan = scanDate;
            // OR keeps any other scanner flags, such as LS, already set on the asset.
            asset.ScannedBy |= ScannedBy.SCCM;

            // SiteID is overwritten only when the configured site id parses as a decimal;
            // otherwise the merged value stays.
            if (decimal.TryParse(this.scanConfig.SiteId, out decimal siteId))
            {
                asset.SiteID = siteId;
            }
        }

        /// <summary>
        /// Runs the database update for a newly inserted asset directly on the connection of the context.
        /// </summary>
        /// <param name="assetId">Id of the new asset</param>
        /// <param name="context">Database context</param>
        private void FillAssetCommonFields(int assetId, IDbContext context)
        {
            // Runs on the same connection as the context, right after the insert's SaveChanges, so
            // the id passed in already exists in the database.
            this.db.ExecuteNonQuery(
                ((DatabaseContext)context).Database.Connection,
                string.Format("", assetId),
                Array.Empty<IDbDataParameter>());
        }

        /// <summary>
        /// Removes from the database MAC address missing in SCCM attribute list and adds missing ones.
        /// Does not save changes to database.
        /// </summary>
        /// <param name="asset">Asset object</param>
        /// <param name="macs">Collection of MAC domain objects</param>
        /// <param name="context">Database context</param>
        private static void SaveMacAddresses(Asset asset, MacAddressCollection macs, IDbContext context)
        {
            // Comparison ignores case, so "aa:bb" and "AA:BB" are the same address. ToList lets
            // the loop remove from the collection it filters, and Attach lets an untracked row be
            // deleted.
            foreach (var macAddress in asset.AssetMacAddresses.Where(x => !macs.Contains(x.Mac, StringComparer.InvariantCultureIgnoreCase)).ToList())
            {
                asset.AssetMacAddresses.Remove(macAddress);
                context.Set<AssetMacAddress>().Attach(macAddress);
                context.Set<AssetMacAddress>().Remove(macAddress);
            }

            // Taken after the removals, so it holds only addresses that are still valid.
            var dbMacAddresses = asset.AssetMacAddresses.Select(x => x.Mac).ToList();

            // Only addresses not already stored are added, each linked to the asset by its Id.
            foreach (var mac in macs.Where(x => !dbMacAddresses.Contains(x, StringComparer.InvariantCultureIgnoreCase)))
            {
                var macAddress = new AssetMacAddress { Mac = mac, AssetID = asset.Id };
                asset.AssetMacAddresses.Add(macAddress);
                context.Set<AssetMacAddress>().Add(macAddress);
            }
        }

        /// <summary>
        /// Removes from the database network adapters that does not exist in the collection of SCCM network adapter 
        /// attributes and adds the missing ones.
        /// Does not save changes to database.
        /// </summary>
        /// <param name="asset">SCCM asset from database</param>
        /// <param name="networkAdapters">Collection of SCCM network adapter attribute data objects</param>
        /// <param name="context">Database context</param>
        private static void SaveNetworkAdapters(
            SccmAsset asset, 
            IList<SccmNetworkAdapter> networkAdapters, 
            IDbContext context)
        {
            // Removals run before additions, and ToList copies the matches because the loop
            // changes the asset's list. Example: stored {X, Y} and scanned {Y', Z}, with Y'
            // similar to Y, delete X and add Z.
            foreach (var sccmNetworkAdapter in asset.SccmNetworkAdapters.Where(a => !networkAdapters.Any(b => b.IsSimilarTo(a))).ToList())
            {
                asset.SccmNetworkAdapters.Remove(sccmNetworkAdapter);
                context.Set<SccmNetworkAdapter>().Attach(sccmNetworkAdapter);
                context.Set<SccmNetworkAdapter>().Remove(sccmNetworkAdapter);
            }

            // New adapters are linked by SccmAssetId, so the asset must already have its Id.
            foreach (var sccmNetworkAdapter in networkAdapters.Where(a => !asset.SccmNetworkAdapters.Any(b => b.IsSimilarTo(a))))
            {
                sccmNetworkAdapter.SccmAssetId = asset.Id;
                asset.SccmNetworkAdapters.Add(sccmNetworkAdapter);
                context.Set<SccmNetworkAdapter>().Add(sccmNetworkAdapter);
            }
        }

        /// <summary>
        /// Removes from the database software that does not exist in the collection of SCCM software attributes and adds the missing ones.
        /// Does not save changes to database.
        /// </summary>
        /// <param name="asset">SCCM asset from database</param>
        /// <param name="assetSoftwaresFromScan">Collection of SCCM software attribute objects</param>
        /// <param name="context">Database context</param>
        private static void SaveSoftwares(
            SccmAsset asset,
            IList<SccmSoftware> assetSoftwaresFromScan,
            IDbContext context)
        {
            // Same remove-then-add pattern as for network adapters, with IsSimilarTo deciding what
            // counts as the same software.
            foreach (var assetSoftware in asset.SccmSoftwares.Where(a => !assetSoftwaresFromScan.Any(
                b => b.IsSimilarTo(a))).ToList())
            {
                asset.SccmSoftwares.Remove(assetSoftware);
                context.Set<SccmSoftware>().Attach(assetSoftware);
                context.Set<SccmSoftware>().Remove(assetSoftware);
            }

            // Added items are the scanned objects themselves, re-pointed to this stored record.
            foreach (var assetSoftware in assetSoftwaresFromScan.Where(a => !asset.SccmSoftwares.Any(b => b.IsSimilarTo(a))))
            {
                assetSoftware.SccmAssetId = asset.Id;
                asset.SccmSoftwares.Add(assetSoftware);
                context.Set<SccmSoftware>().Add(assetSoftware);
            }
        }

        /// <summary>
        /// Gets software from SCCM and tries to parse it into Name, Architecture and Release. 
        /// Architecture and Release are null if software does not contain that info.
        /// </summary>
        /// <param name="sccmSoftwareName">SCCM software name</param>
        /// <param name="sccmSoftwareVersion">SCCM software version</param>
        /// <returns>Parsed software, or null if the name is empty</returns>
        private static OsSoftware ReadOsSoftware(string sccmSoftwareName, string sccmSoftwareVersion)
        {
            // Null, empty or whitespace names give null, which the caller logs as an unrecognized
            // distribution.
            if (string.IsNullOrWhiteSpace(sccmSoftwareName))
            {
                return null;
            }

            // The version is searched with a space on each side, so "pkg 1.2 el7.x86_64" with
            // version "1.2" gives name "pkg". If the version is not found this way, the whole
            // name is used.
            var separator = " " + sccmSoftwareVersion + " ";
            var separatorIndex = sccmSoftwareName.IndexOf(separator);
            string name = separatorIndex > -1 ? sccmSoftwareName.Substring(0, separatorIndex) : sccmSoftwareName;
            int releaseStart = separatorIndex > -1 ? separatorIndex + separator.Length : 0;
            string architecture = null;
            string release = null;

            // Architecture is the text after the last dot and release is the text between the last
            // two dots of the full name, but never starts before the text after the version. For
            // "pkg 1.2 el7.x86_64" that is architecture "x86_64" and release "el7". Without an
            // earlier dot after the version, release runs from just after the version up to that dot.
            int lastDotIndex = sccmSoftwareName.LastIndexOf('.');

            if (lastDotIndex > -1)
            {
                architecture = sccmSoftwareName.Substring(lastDotIndex + 1);
                int secondToLastDotIndex = sccmSoftwareName.LastIndexOf('.', lastDotIndex - 1);
                // Example without a version match: "pkg.x86_64" with version "9" leaves name
                // "pkg.x86_64" and releaseStart 0, finds no earlier dot, and gives release "pkg"
                // and architecture "x86_64".
                if (secondToLastDotIndex < releaseStart - 1 && lastDotIndex >= releaseStart)
                {
                    secondToLastDotIndex = releaseStart - 1;
                }

                release = sccmSoftwareName.Substring(
                    secondToLastDotIndex + 1,
                    lastDotIndex - secondToLastDotIndex - 1);
            }

            // Version is always the SCCM version passed in, even when it was not found inside the
            // name.
            return new OsSoftware
            {
                Name = name,
                Architecture = architecture,
                Release = release,
                Version = sccmSoftwareVersion
            };
        }

        /// <summary>
        /// Adds a software to the asset based on asset type.
        /// </summary>
        /// <param name="asset">SCCM asset from database</param>
        /// <param name="softwareId">Software ID from software unitable</param>
        /// <param name="sccmSoftware">SCCM software object</param>
        /// <param name="os">Software details for LINUX assets</param>
        /// <param name="context">Database context</param>
        private static void AddSoftwareToAssetByAssetType(
            Asset asset,
            int softwareId,
            SccmSoftware sccmSoftware,
            OsSoftware os,
            IDbContext context)
        {
            // Each asset type has its own inventory table; Linux rows also get the parsed
            // architecture and release.
            switch (asset.Assettype)
            {
                case AssetTypes.COMPUTER:
                    var software = new Software
                    {
                        AssetID = asset.Id,
                        SoftID = softwareId,
                        SoftwareVersion = sccmSoftware.Version,
                        Installdate = sccmSoftware.InstallDate < SqlDateNormalizer.MinDate ? null : sccmSoftware.InstallDate,
                        Lastchanged = asset.LastChanged
                    };

                    context.Set<Software>().Add(software);

                    break;

                // Linux stores the install date as "yyyy-MM-dd" text, null when none; the other
                // types drop dates earlier than SqlDateNormalizer.MinDate.
                case AssetTypes.LINUX_COMPUTER:
                    var linuxSoftware = new LinuxSoftware
                    {
                        AssetId = asset.Id,
                        SoftwareUniId = softwareId,
                        Version = sccmSoftware.Version,
                        Architecture = os?.Architecture,
                        Release = os?.Release,
                        InstallDate = sccmSoftware.InstallDate?.ToString("yyyy-MM-dd"),
                        LastChanged = asset.LastChanged
                    };

                    context.Set<LinuxSoftware>().Add(linuxSoftware);

                    break;

                case AssetTypes.MACINTOSH:
                    var macOSSoftware = new MacApplication
                    {
                        AssetId = asset.Id,
                        SoftId = softwareId,
                        Version = sccmSoftware.Version,
                        InstallDate = sccmSoftware.InstallDate < SqlDateNormalizer.MinDate ? null : sccmSoftware.InstallDate,
                        LastChanged = asset.LastChanged
                    };

                    context.Set<MacApplication>().Add(macOSSoftware);

                    break;

                default:
                    Logging.LogSection(
                        LogSection.DBG_SCANASSET, 
                        LogLevel.Debug, 
                        $"Scanned an SCCM software on an asset of an unhandled asset type {asset.Assettype}");

                    break;
            }

            // Saves after every software, so each addition is committed on its own, even for
            // unhandled types where nothing was added.
            context.SaveChanges();
        }

        /// <summary>
        /// Asset inventory tables need new software id-s that serve as foreign keys in the database.
        /// This method gets software id-s from software unique names.
        /// </summary>
        /// <param name="softwareName">Cleaned software name</param>
        /// <param name="publisher">Software publisher</param>
        /// <param name="asset">Asset from database</param>
        /// <param name="sqlConnection">Database connection</param>
        /// <param name="addPublisherToSoftwareUniKey">Indicates whether the publisher is part of the cache key</param>
        /// <returns>Software id</returns>
        private int GetSoftwareUni(
            string softwareName, 
            string publisher, 
            Asset asset, 
            IDbConnection sqlConnection, 
            bool addPublisherToSoftwareUniKey)
        {
            // Stays -1 only if the lock section exits without setting it; otherwise it holds the
            // cached id or the database lookup result.
            int result = -1;

            // Double quotes are stripped from name and publisher, so the quote used as a separator
            // in the key cannot appear in either part.
            softwareName = MyStrings.Trim(MyStrings.Replace(softwareName, @"""", string.Empty));

            publisher = MyStrings.Trim(MyStrings.Replace(publisher, @"""", string.Empty));

            // Example: name "Foo" with publisher "Acme" gives key foo"acme when the publisher is
            // included, and foo when it is not.
            string key = addPublisherToSoftwareUniKey ? MyStrings.LCase(softwareName + @"""" + publisher) : MyStrings.LCase(softwareName);

            // The shared lock is held across the database lookup, so two threads missing the same
            // key cannot both query it and add it to the shared table.
            lock (scanConfig.LockSoftwareUniTable)
            {
                // An entry that converts to 0 counts as a cache miss and falls through to the
                // database.
                result = Convert.ToInt32(this.scanConfig.SoftwareUniTable[key]);

                if (result != 0)
                {
                    return result;
                }

                result = this.db.GetUniqueKey(
                    sqlConnection,
                    DatabaseObjects.Tables.SOFTWARE_UNI,
                    DatabaseObjects.Columns.SOFTWARE_UNI_ID,
                    new[] 
                        {
                            this.db.NewDBParameter(DatabaseObjects.Params.NAME, softwareName),
                            this.db.NewDBParameter(DatabaseObjects.Columns.PUBLISHER, publisher)
                        });

                // Only positive ids are cached; a failed lookup is logged and its value returned,
                // so the caller still records it as processed.
                if (result > 0)
                {
                    this.scanConfig.SoftwareUniTable.Add(key, result);
                }
                else
                {
                    Logging.DBG($"Could not find matching SoftwareUniID : softwareName = {softwareName}, publisher = {publisher}, AssetUnique = {asset.AssetUnique}");
                }
            }

            return result;
        }

        /// <summary>
        /// Saves a log section to text file. This method is mainly for readability.
        /// </summary>
        /// <param name="input">Text to save in file</param>
        /// <param name="ex">Exception information if any</param>
        /// <param name="logLevel">Level the session should have in the log file</param>
        private void LogRescanSection(string input, Exception ex, LogLevel logLevel)
        {
            // Every message goes to the DBG_SCANASSET section at the level given.
            Logging.LogSection(LogSection.DBG_SCANASSET, logLevel, ex, input);
        }

        /// <summary>
        /// Software details parsed from an SCCM software name of a Linux asset.
        /// </summary>
        private sealed class OsSoftware
        {
            public string Version { get; set; }

            public string Name { get; set; }

            public string Architecture { get; set; }

            public string Release { get; set; }
        }
    }
}
