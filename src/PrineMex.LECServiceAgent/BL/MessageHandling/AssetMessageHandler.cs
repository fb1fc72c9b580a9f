/*
 * Applies asset add, update, delete and action messages to the local asset tables and reports each
 * outcome as a list of LecMessageResult entries. Each handler opens its own context from
 * DbContextFactory on the caller's connection. It then works through the repositories, the cleanup
 * service or raw SQL via DB, and turns success or a caught exception into a result. In update,
 * delete and action handling a missing asset ID throws before the try block, so it reaches the
 * caller instead of becoming a failure result. Actions either mark an asset for probing with an
 * SQL update or ping it and return the ping outcome as JSON.
 */
namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    using EntityFramework.Toolkit;
    using PrineMex.BL;
    using PrineMex.Domain;
    using PrineMex.Domain.Lec.Enums;
    using PrineMex.IBL;
    using PrineMex.IDL;
    using PrineMex.IDL.Lec;
    using PrineMex.IDL.Toolkit;
    using PrineMex.LECServiceAgent.Domain.Dto;
    using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
    using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
    using PrineMex.Utilities;
    using PrineMex.Utilities.BaseClasses;
    using PrineMex.Utilities.Data;
    using PrineMex.Utilities.IpAddresses;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Net.NetworkInformation;

    /// <summary>
    /// The asset message handler.
    /// </summary>
    public partial class AssetMessageHandler : MessageHandler<Asset, AssetDto>
    {
        /// <summary>
        /// The type name. Used for logging purposes.
        /// </summary>
        protected readonly string TypeName = typeof(AssetMessageHandler).Name;

        /// <summary>
        /// The asset repository.
        /// </summary>
        private readonly IAssetRepository AssetRepository;

        /// <summary>
        /// The scan config.
        /// </summary>
        private readonly IScanConfig ScanConfig;

        /// <summary>
        /// The asset custom repository.
        /// </summary>
        private readonly IAssetCustomRepository AssetCustomRepository;

        /// <summary>
        /// The cleanup.
        /// </summary>
        private readonly ICleanup Cleanup;

        /// <summary>
        /// The DB.
        /// </summary>
        private readonly IDB DB;

        /// <summary>
        /// Only the five dependencies kept in this class are null-checked here; the remaining ones
        /// are handed to the base handler, which exposes DbContextFactory, DateTimeService and the
        /// CreateMessageResult helper used below.
        /// </summary>
        public AssetMessageHandler(
            IAssetRepository assetRepository,
            IScanConfig scanConfig,
            IAssetCustomRepository assetCustomRepository,
            ICleanup cleanup,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDB db,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            this.AssetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            this.ScanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.AssetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
            this.Cleanup = cleanup ?? throw new ArgumentNullException(nameof(cleanup));
            this.DB = db ?? throw new ArgumentNullException(nameof(db));
        }

        /// <summary>
        /// The handle add.
        /// </summary>
        /// <param name="assetDto">
        /// The asset dto.
        /// </param>
        /// <param name="dbConnection">
        /// The db connection.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        protected override List<LecMessageResult> HandleAdd(AssetDto assetDto, IDbConnection dbConnection)
        {
            // Mapping runs before the try block, so a failure while building the asset (for
            // example a null AssetCustom in the DTO) propagates to the caller rather than
            // producing a failed result.
            var newAsset = this.MapToDomainObject(assetDto);
            var results = new List<LecMessageResult>();

            try
            {
                using (var localContext = this.DbContextFactory.Create(dbConnection))
                {
                    // The database clock, not the local one, supplies both timestamps, so
                    // Firstseen and Lastseen start out identical for a new asset.
                    var currentDateTime = this.DateTimeService.GetDatabaseDateTime();

                    newAsset.Firstseen = currentDateTime;
                    newAsset.Lastseen = currentDateTime;

                    this.AssetRepository.AddAndSave(newAsset, localContext);

                    // The id is read after AddAndSave, so the result carries the id the asset has
                    // once saved.
                    this.CreateMessageResult(OnPremToLecMessageAction.Add, assetDto.CloudId, newAsset.Id.ToString(), results, this.TypeName, true, null);
                }
            }
            catch (Exception ex)
            {
                // The exception is passed along so the failed result records what went wrong; the
                // catch swallows it, and the caller sees only the result list.
                this.CreateMessageResult(OnPremToLecMessageAction.Add, assetDto.CloudId, newAsset.Id.ToString(), results, this.TypeName, false, ex);
            }

            return results;
        }

        /// <summary>
        /// The handle update.
        /// </summary>
        /// <param name="assetDto">
        /// The asset dto.
        /// </param>
        /// <param name="dbConnection">
        /// The db connection.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// Exceptions.
        /// </exception>
        protected override List<LecMessageResult> HandleUpdate(AssetDto assetDto, IDbConnection dbConnection)
        {
            Asset existingAsset = null;
            // This check sits outside the try block, so a DTO without an asset ID throws to the
            // caller instead of yielding a failed result.
            if (!assetDto.AssetId.HasValue)
            {
                throw new Exception("The asset ID must be set.");
            }

            var results = new List<LecMessageResult>();

            try
            {
                using (var localContext = this.DbContextFactory.Create(dbConnection))
                {
                    // GetAssetByIds is queried with a one-element list and the first match taken,
                    // so existingAsset is null when no row has that id.
                    existingAsset =
                        this.AssetRepository.GetAssetByIds(new List<int> { assetDto.AssetId.Value }, localContext)
                            .ToList().FirstOrDefault();

                    // The custom row is loaded before the null check; if the asset is missing, the
                    // exception below discards it.
                    var assetCustom = this.AssetCustomRepository.GetByAssetId(assetDto.AssetId.Value, localContext);

                    if (existingAsset == null)
                    {
                        throw new Exception($"Asset with ID {assetDto.AssetId.Value} does not exist.");
                    }

                    // Attaching the loaded custom row lets the update mapper find it at index 0
                    // and overwrite it in place. If GetByAssetId yields null, the list holds null
                    // and the mapper creates a fresh AssetCustom instead.
                    existingAsset.AssetCustom = new List<AssetCustom> { assetCustom };

                    var updatedAsset = this.MapToDomainObject(assetDto, existingAsset);
                    // Lastseen is set after mapping so the DTO cannot overwrite it; Firstseen
                    // stays as stored.
                    updatedAsset.Lastseen = this.DateTimeService.GetDatabaseDateTime();

                    this.AssetRepository.UpdateAndSave(updatedAsset, localContext);

                    this.CreateMessageResult(OnPremToLecMessageAction.Update, assetDto.CloudId, updatedAsset.Id.ToString(), results, this.TypeName, true, null);
                }
            }
            catch (Exception e)
            {
                // The DTO's AssetId is used here because updatedAsset may never have been assigned
                // when the exception occurred.
                this.CreateMessageResult(OnPremToLecMessageAction.Update, assetDto.CloudId, assetDto.AssetId.ToString(), results, this.TypeName, false, e);
            }

            return results;
        }

        /// <summary>
        /// The handle delete.
        /// </summary>
        /// <param name="assetDto">
        /// The asset dto.
        /// </param>
        /// <param name="dbConnection">
        /// The db connection.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// Exceptions.
        /// </exception>
        protected override List<LecMessageResult> HandleDelete(AssetDto assetDto, IDbConnection dbConnection)
        {
            if (!assetDto.AssetId.HasValue)
            {
                throw new Exception("The asset ID must be set.");
            }

            var assetId = assetDto.AssetId.Value;

            var results = new List<LecMessageResult>();

            try
            {
                using (var localContext = this.DbContextFactory.Create(dbConnection))
                {
                    // Cleanup runs on the same connection and context before the asset row itself
                    // is removed, so the asset row is still present while its related data is
                    // deleted.
                    this.Cleanup.DeleteAssetList(dbConnection, localContext, new List<int> { assetId });

                    // RemoveBy matches on the captured assetId, so only that one asset row is
                    // targeted.
                    this.AssetRepository.RemoveBy(x => x.Id == assetId, localContext);

                    this.CreateMessageResult(OnPremToLecMessageAction.Delete, assetDto.CloudId, assetId.ToString(), results, this.TypeName, true, null);
                }
            }
            catch (Exception e)
            {
                this.CreateMessageResult(OnPremToLecMessageAction.Delete, assetDto.CloudId, assetId.ToString(), results, this.TypeName, false, e);
            }

            return results;
        }

        /// <summary>
        /// The handle action.
        /// </summary>
        /// <param name="param">
        /// The asset.
        /// </param>
        /// <param name="dbConnection">
        /// The db connection.
        /// </param>
        /// <param name="action">
        /// The action.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        protected override List<LecMessageResult> HandleAction(AssetDto param, IDbConnection dbConnection, string action)
        {
            // Action names are compared exactly, so case matters. An unrecognised action leaves
            // the list empty, and the caller receives no result for it.
            if (!param.AssetId.HasValue)
            {
                throw new Exception("The asset ID must be set.");
            }

            var results = new List<LecMessageResult>();

            try
            {
                // Handle single or collection commands: Probe
                if (action == "PROBE" || action == "PROBELIVE")
                {
                    // PROBE and PROBELIVE pass 2 as the IsWorking value written to the asset; the
                    // WinRM variants below pass 5.
                    results.Add(this.HandleProbe(param, dbConnection, 2));
                }
                else if (action == "WINRM_PROBE" || action == "WINRM_PROBELIVE")
                {
                    results.Add(this.HandleProbe(param, dbConnection, 5));
                }
                else if (action == "PROCESS_MESSAGES")
                {
                    // HandleProcessMessages has no catch of its own, so its exceptions land in the
                    // catch below.
                    results.Add(this.HandleProcessMessages(param, dbConnection));
                }
            }
            catch (Exception e)
            {
                // Any exception from the three branches is recorded as a failed Probe result with
                // the exception attached.
                this.CreateMessageResult(OnPremToLecMessageAction.Probe, param.CloudId, param.AssetId.ToString(), results, this.TypeName, false, e);
            }

            return results;
        }

        /// <summary>
        /// The invalidate cache.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        protected override void InvalidateCache(IDbContext context)
        {
        }

        /// <summary>
        /// The handle probe.
        /// </summary>
        /// <param name="scanByAssetId">
        /// The scan by asset id.
        /// </param>
        /// <param name="dbConnection">
        /// The db connection.
        /// </param>
        /// <param name="AssetType">
        /// The working state to set on the asset.
        /// </param>
        /// <returns>
        /// The <see cref="LecMessageResult"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// </exception>
        private LecMessageResult HandleProbe(AssetDto scanByAssetId, IDbConnection dbConnection, int AssetType)
        {
            // HandleAction has already checked the id, so this check matters only for other
            // callers.
            if (!scanByAssetId.AssetId.HasValue)
            {
                throw new Exception("AssetDto does not have a valid asset id");
            }

            LecMessageResult result = null;

            try
            {
                using (var localContext = this.DbContextFactory.Create(dbConnection))
                {
                    // If FindById yields null, reading Scanserver below throws, and the catch
                    // turns that into a fail acknowledgement.
                    var asset = this.AssetRepository.FindById(scanByAssetId.AssetId.Value, localContext);

                    // Sets IsWorking to the passed value, clears ErrMsg and sets ValidUntil to UTC
                    // now plus 20 minutes when ScanServer already equals @serverName, else 42
                    // minutes. ScanServer is filled with @serverName only when it is empty or
                    // NULL. MySQL applies single-table UPDATE assignments left to right, so the
                    // ValidUntil CASE sees the old ScanServer. Example: asset has no scan server,
                    // ThisServer is S1, so @serverName is S1, ValidUntil gets 42 minutes and
                    // ScanServer becomes S1.
                    this.DB.ExecuteNonQuery(
                        dbConnection,
                        $"UPDATE tblassets SET IsWorking = {AssetType}, ErrMsg = '', ValidUntil = DATE_ADD(UTC_TIMESTAMP(),  INTERVAL "
                        + $"(CASE WHEN ScanServer = @serverName THEN 20 ELSE 42 END) MINUTE), ScanServer = (CASE WHEN ScanServer = '' "
                        + $" OR ScanServer IS NULL THEN @serverName ELSE ScanServer END ) WHERE ID = @assetId",
                        this.DB.NewDBParameter("@assetId", scanByAssetId.AssetId),
                        this.DB.NewDBParameter("@serverName", string.IsNullOrEmpty(asset.Scanserver) ? this.ScanConfig.ThisServer : asset.Scanserver));

                    // The success acknowledgement carries the id read from the database row, not
                    // the DTO's.
                    result = LecMessageResult.CreateSuccessAcknowledgement(
                        OnPremToLecMessageAction.Probe,
                        scanByAssetId.CloudId,
                        asset.Id.ToString(),
                        this.TypeName);
                }
            }
            catch (Exception)
            {
                // The exception itself is dropped; only a fail acknowledgement with the DTO's
                // asset id is returned.
                result = LecMessageResult.CreateFailAcknowledgement(
                    OnPremToLecMessageAction.Probe,
                    scanByAssetId.CloudId,
                    scanByAssetId.AssetId.ToString(),
                    this.TypeName);
            }

            return result;
        }

        /// <summary>
        /// The handle process messages.
        /// </summary>
        /// <param name="probe">
        /// The probe.
        /// </param>
        /// <param name="dbConnection">
        /// The db connection.
        /// </param>
        /// <returns>
        /// The <see cref="LecMessageResult"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// </exception>
        private LecMessageResult HandleProcessMessages(AssetDto probe, IDbConnection dbConnection)
        {
            if (!probe.AssetId.HasValue)
            {
                throw new Exception("AssetDto does not have a valid asset id");
            }

            LecMessageResult result = null;
            using (var localContext = this.DbContextFactory.Create(dbConnection))
            {
                string ipAddress;

                // There is no try block here, so a missing asset or any other exception goes up to
                // HandleAction's catch.
                Asset asset = this.AssetRepository.FindById(probe.AssetId.Value, localContext);

                // The ping target is chosen as follows. Non-domain assets use IPAddress. Domain
                // assets use FQDN, then AssetName. A domain asset with neither leaves the target
                // empty, so DoPing does nothing and Result keeps its default value.
                ipAddress = string.Empty;
                bool isFqdn = false;
                bool fqdnCandidateFound = false;

                var pingResult = new PingResults();

                // If its a Domain then we need to perform an FQDN lookup.
                if (asset.Assettype != AssetTypes.Domain_asset)
                {
                    // not domain, probe by ip
                    ipAddress = asset.IPAddress;
                }
                else if (!string.IsNullOrWhiteSpace(asset.FQDN))
                {
                    // domain, probe by fqdn
                    ipAddress = asset.FQDN;
                    // isFqdn enables the AssetName fallback below; fqdnCandidateFound enables the
                    // TTL check for any domain asset pinged by name.
                    fqdnCandidateFound = true;
                    isFqdn = true;
                }
                else if (!string.IsNullOrWhiteSpace(asset.AssetName))
                {
                    // No FQDN lookup, we'll just try the asset name.
                    ipAddress = asset.AssetName;
                    fqdnCandidateFound = true;
                }

                // One Ping instance and one PingResults object are reused for both attempts, so
                // the second ping overwrites the first outcome.
                using (var ping = new Ping())
                {
                    DoPing(ipAddress, ping, pingResult);

                    // Fall back to the asset name.
                    if (pingResult.Result == PingingResultType.Unreachable
                        && isFqdn)
                    {
                        // If AssetName is empty, DoPing returns at once and the result stays
                        // Unreachable from the FQDN attempt.
                        ipAddress = asset.AssetName;
                        DoPing(ipAddress, ping, pingResult);
                    }

                    if (fqdnCandidateFound)
                    {
                        if (pingResult.Result == PingingResultType.Reachable)
                        {
                            // If we can ping a fqdn, but the TTL of the
                            // reply is higher than the configured maximum,
                            // then we assume that its LINUX, because LINUX
                            // uses a higher TTL.
                            try
                            {
                                // Reads the LINUX_TTL_MAX setting from tblconfig; the query has no
                                // placeholders, so the extra parameter passed with it has no
                                // effect on the rows returned.
                                DataTable linuxTtlMaxTime = this.DB.ExecuteDataset("SELECT ConfigValue FROM tblconfig WHERE ConfigKey='LINUX_TTL_MAX';", new object[] { this.DB.NewDBParameter("@stringId", asset.Id) });
                                try
                                {
                                    if (linuxTtlMaxTime != null && linuxTtlMaxTime.Rows.Count > 0)
                                    {
                                        string ttlMaxValue = Utils.FixDbNull<string>(linuxTtlMaxTime.Rows[0]["ConfigValue"]);
                                        var fixTtlMaxTime = 0;

                                        // The reply must be IPv4, the setting must parse as an
                                        // integer and the TTL must be strictly greater. Example:
                                        // with LINUX_TTL_MAX 64, a reply TTL of 128 becomes
                                        // ReachableFQDNTTLTooBig, while a TTL of 64 stays
                                        // Reachable.
                                        if (pingResult.IsIpv4
                                            && !string.IsNullOrWhiteSpace(ttlMaxValue)
                                            && int.TryParse(ttlMaxValue, out fixTtlMaxTime)
                                            && pingResult.TllReply > fixTtlMaxTime)
                                        {
                                            pingResult.Result = PingingResultType.ReachableFQDNTTLTooBig;
                                        }
                                    }
                                }
                                finally
                                {
                                    // The DataTable is disposed in finally so it is released even
                                    // when the row read or parse throws.
                                    if (linuxTtlMaxTime != null)
                                    {
                                        ((IDisposable)linuxTtlMaxTime).Dispose();
                                    }
                                }
                            }
                            catch
                            {
                                // Do nothing for now.
                            }
                        }
                    }
                }

                // Unlike HandleProbe, this acknowledges with the Action type and embeds the
                // serialized PingResults as the payload, so its property names form the JSON keys
                // a receiver reads.
                result = LecMessageResult.CreateSuccessAcknowledgement(
                        OnPremToLecMessageAction.Action,
                        probe.CloudId,
                        asset.Id.ToString(),
                        this.TypeName,
                        Newtonsoft.Json.JsonConvert.SerializeObject(pingResult));
            }

            return result;
        }

        /// <summary>
        /// The do ping.
        /// </summary>
        /// <param name="ipAddress">
        /// The ip address.
        /// </param>
        /// <param name="ping">
        /// The ping.
        /// </param>
        /// <param name="pingResult">
        /// The ping result.
        /// </param>
        private static void DoPing(string ipAddress, Ping ping, PingResults pingResult)
        {
            // An empty or null target leaves pingResult untouched rather than marking it
            // Unreachable.
            if (string.IsNullOrEmpty(ipAddress))
            {
                return;
            }

            try
            {
                // The timeout is 4000 milliseconds; the string may be a host name as well as an
                // address, and a name that cannot be resolved throws and is caught below.
                var pingReply = ping.Send(ipAddress, 4000);
                if (pingReply != null && pingReply.Status == IPStatus.Success)
                {
                    pingResult.Result = PingingResultType.Reachable;

                    // IsIpv4 and the TTL are filled only for IPv4 replies, so for an IPv6 reply
                    // the TTL check in HandleProcessMessages is skipped.
                    if (pingReply.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        pingResult.IsIpv4 = true;
                        pingResult.TllReply = pingReply.Options.Ttl;
                    }
                }
                else
                {
                    pingResult.Result = PingingResultType.Unreachable;
                }
            }
            catch
            {
                // Any exception from Send, such as a resolution failure, is reported as
                // Unreachable instead of escaping.
                pingResult.Result = PingingResultType.Unreachable;
            }
        }

        /// <summary>
        /// The map to domain object.
        /// </summary>
        /// <param name="assetDto">
        /// The asset dto.
        /// </param>
        /// <returns>
        /// The <see cref="Asset"/>.
        /// </returns>
        protected override Asset MapToDomainObject(AssetDto assetDto)
        {
            // Builds a new Asset from the DTO for HandleAdd. IPNumeric is derived from the same IP
            // string, and an empty AssetUnique gets a fresh GUID.
            Asset asset = new Asset
            {
                AssetName = assetDto.AssetName,
                AssetNameLock = assetDto.AssetNameLock,
                Assettype = (AssetTypes)assetDto.AssetType,
                AssetTypeLock = assetDto.AssetTypeLock,
                Description = assetDto.Description,
                Descriptionlock = assetDto.DescriptionLock,
                IPAddress = assetDto.IpAddress,
                IPNumeric = IpTools.IPtoIPnumeric(assetDto.IpAddress),
                Domain = assetDto.Domain,
                Scanserver = assetDto.ScanServer,
                FQDN = assetDto.Fqdn,
                Mac = assetDto.MacAddress,
                ManualMAC = assetDto.ManualMac,
                AssetUnique = string.IsNullOrEmpty(assetDto.AssetUnique) ? Guid.NewGuid().ToString() : assetDto.AssetUnique,
                CloudId = assetDto.CloudId
            };

            // The AssetCustom overload creates a new custom row whenever it receives null.
            var assetCustom = this.MapToDomainObject(assetDto, asset.AssetCustom?[0]);

            asset.AssetCustom = new List<AssetCustom> { assetCustom };

            var newLocationId = this.ScanConfig.TsysIPLocations?.GetLocationIdForIp(asset.IPAddress);
            // A missing location lookup (no TsysIPLocations or no match) or a lookup result of 0
            // both store -1. Example: a lookup returning 7 stores 7, while one returning 0 stores
            // -1.
            asset.LocationID = newLocationId.HasValue && newLocationId.Value != 0 ? newLocationId.Value : -1;

            return asset;
        }

        /// <summary>
        /// The map to domain object.
        /// </summary>
        /// <param name="assetDto">
        /// The asset dto.
        /// </param>
        /// <param name="domainObject">
        /// The domain object.
        /// </param>
        /// <returns>
        /// The <see cref="Asset"/>.
        /// </returns>
        private Asset MapToDomainObject(AssetDto assetDto, Asset domainObject)
        {
            // Overwrites the fields of a loaded asset in place, so unmapped properties such as
            // Firstseen keep their stored values.
            domainObject.AssetName = assetDto.AssetName;
            domainObject.AssetNameLock = assetDto.AssetNameLock;
            domainObject.Assettype = (AssetTypes)assetDto.AssetType;
            domainObject.AssetTypeLock = assetDto.AssetTypeLock;
            domainObject.Description = assetDto.Description;
            domainObject.Descriptionlock = assetDto.DescriptionLock;
            domainObject.IPAddress = assetDto.IpAddress;
            // IPNumeric is recomputed from the new IPAddress so the two fields stay consistent.
            domainObject.IPNumeric = IpTools.IPtoIPnumeric(domainObject.IPAddress);
            domainObject.Domain = assetDto.Domain;
            domainObject.Scanserver = assetDto.ScanServer;
            domainObject.FQDN = assetDto.Fqdn;
            domainObject.Mac = assetDto.MacAddress;
            domainObject.ManualMAC = assetDto.ManualMac;
            // An empty AssetUnique in the DTO keeps the stored value; a new GUID is used only
            // when no value is stored either.
            domainObject.AssetUnique = string.IsNullOrEmpty(assetDto.AssetUnique)
                ? (string.IsNullOrEmpty(domainObject.AssetUnique) ? Guid.NewGuid().ToString() : domainObject.AssetUnique)
                : assetDto.AssetUnique;
            domainObject.CloudId = assetDto.CloudId;

            // Passing the existing first custom row lets it be updated rather than replaced; the
            // list is then reset to hold exactly that one row.
            var assetCustom = this.MapToDomainObject(assetDto, domainObject.AssetCustom?[0]);

            domainObject.AssetCustom = new List<AssetCustom> { assetCustom };

            var newLocationId = this.ScanConfig.TsysIPLocations?.GetLocationIdForIp(domainObject.IPAddress);
            // Location is re-resolved from the new IP on every update, with the same -1 rule as
            // for new assets.
            domainObject.LocationID = newLocationId.HasValue && newLocationId.Value != 0 ? newLocationId.Value : -1;

            return domainObject;
        }

        /// <summary>
        /// The map to domain object.
        /// </summary>
        /// <param name="assetDto">
        /// The asset dto.
        /// </param>
        /// <param name="assetCustomDomainObject">
        /// The asset custom domain object.
        /// </param>
        /// <returns>
        /// The <see cref="AssetCustom"/>.
        /// </returns>
        private AssetCustom MapToDomainObject(AssetDto assetDto, AssetCustom assetCustomDomainObject)
        {
            // A null input happens for new assets and for updates whose custom row was not found;
            // a fresh AssetCustom is created then.
            if (assetCustomDomainObject == null)
            {
                assetCustomDomainObject = new AssetCustom();
            }

            // A DTO without an AssetId leaves AssetID at whatever the object already holds, which
            // for HandleAdd is the new object's default.
            if (assetDto.AssetId.HasValue)
            {
                assetCustomDomainObject.AssetID = assetDto.AssetId.Value;
            }

            // assetDto.AssetCustom is dereferenced without a null check, so the DTO must always
            // carry a custom section.
            assetCustomDomainObject.State = assetDto.AssetCustom.State;

            // Dates are converted only when present, so a null date in the DTO keeps the stored
            // value instead of clearing it.
            if (assetDto.AssetCustom.PurchaseDate.HasValue)
            {
                assetCustomDomainObject.PurchaseDate = this.DateTimeService.ConvertFromLec(
                    assetDto.AssetCustom.PurchaseDate.Value,
                    nameof(assetCustomDomainObject),
                    nameof(assetCustomDomainObject.PurchaseDate));
            }

            // Lock flags and the remaining fields are copied unconditionally, so null DTO values
            // do overwrite stored ones.
            assetCustomDomainObject.PurchaseDateLock = assetDto.AssetCustom.PurchaseDateLock;

            if (assetDto.AssetCustom.WarrantyDate.HasValue)
            {
                assetCustomDomainObject.Warrantydate = this.DateTimeService.ConvertFromLec(
                    assetDto.AssetCustom.WarrantyDate.Value,
                    nameof(assetCustomDomainObject),
                    nameof(assetCustomDomainObject.Warrantydate));
            }

            assetCustomDomainObject.WarrantyDateLock = assetDto.AssetCustom.WarrantyDateLock;
            assetCustomDomainObject.Location = assetDto.AssetCustom.Location;
            assetCustomDomainObject.LocationLock = assetDto.AssetCustom.LocationLock;
            assetCustomDomainObject.Manufacturer = assetDto.AssetCustom.Manufacturer;
            assetCustomDomainObject.ManufacturerLock = assetDto.AssetCustom.ManufacturerLock;
            assetCustomDomainObject.Contact = assetDto.AssetCustom.Contact;
            assetCustomDomainObject.ContactLock = assetDto.AssetCustom.ContactLock;
            assetCustomDomainObject.Model = assetDto.AssetCustom.Model;
            assetCustomDomainObject.ModelLock = assetDto.AssetCustom.ModelLock;
            assetCustomDomainObject.Serialnumber = assetDto.AssetCustom.Serialnumber;
            assetCustomDomainObject.SerialnumberLock = assetDto.AssetCustom.SerialnumberLock;
            assetCustomDomainObject.SystemSku = assetDto.AssetCustom.SystemSku;
            assetCustomDomainObject.LockSystemSku = assetDto.AssetCustom.LockSystemSku;
            assetCustomDomainObject.PreventCleanup = assetDto.AssetCustom.PreventCleanup;

            return assetCustomDomainObject;
        }

        /// <summary>
        /// The ping results.
        /// </summary>
        private sealed class PingResults
        {
            /// <summary>
            /// Holds the reachability outcome: Reachable, Unreachable or ReachableFQDNTTLTooBig as
            /// set in this class, or the enum default when no ping ran.
            /// </summary>
            public PingingResultType Result { get; set; }

            /// <summary>
            /// Set only by a successful IPv4 reply and never reset, so it stays true if an earlier
            /// attempt set it.
            /// </summary>
            public bool IsIpv4 { get; set; }

            /// <summary>
            /// TTL taken from the IPv4 reply options; compared against LINUX_TTL_MAX and serialized
            /// under this property name.
            /// </summary>
            public int TllReply { get; set; }
        }
    }
}
