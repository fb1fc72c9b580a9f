/*
 * Scans an ESXi host through the vCenter client and writes the result to the database. Saving runs
 * inside one ContextManager: it fills the host's asset from the scanned hardware values, saves
 * each virtual machine and the default asset group, and collects the machines to drop. It then
 * copies stored placement data from any existing host record and deletes that record. Finally it
 * removes the dropped machines and adds or updates the host. Each failed machine is logged and its
 * pending changes reverted, so one bad machine does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EntityFramework.Toolkit;

using PrineMex.DL.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IBL;
using PrineMex.IBL.Vmware;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.Vmware;
using PrineMex.ISA.Vmware;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Vmware
{
    /// <inheritdoc/>
    public class EsxiManager : IEsxiManager
    {
        private readonly IVCenterClient _vCenterClient;
        private readonly IEsxiRepository _esxiRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IAssetGroupRepository _assetGroupRepository;
        private readonly IVmwareGuestManager _vmManager;
        private readonly IDateTimeService _dateTimeService;
        private readonly IVmwareGuestRepository _vmGuestRepo;
        /// <summary>
        /// Passed to ContextManager together with whatever context the caller supplies to
        /// SaveOrUpdateData.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;

        /// <summary>
        ///     Initializes a new instance of the <see cref="EsxiManager" /> class.
        /// </summary>
        /// <param name="vCenterClient">The v center client.</param>
        /// <param name="vmManager">The vm manager.</param>
        /// <param name="dateTimeService">The date time service.</param>
        /// <param name="esxiRepository">The esxi repository.</param>
        /// <param name="assetRepository">The asset repository.</param>
        /// <param name="assetGroupRepository">The asset group repository.</param>
        /// <param name="vmwareGuestRepository">The vmware guest repository.</param>
        /// <param name="dbContextFactory">The database context factory.</param>
        /// <exception cref="ArgumentNullException">
        ///     vCenterClient
        ///     or
        ///     vmManager
        ///     or
        ///     dateTimeService
        ///     or
        ///     esxiRepository
        ///     or
        ///     assetRepository
        ///     or
        ///     assetGroupRepository
        ///     or
        ///     vmwareGuestRepository
        ///     or
        ///     dbContextFactory
        /// </exception>
        public EsxiManager(IVCenterClient vCenterClient,
                           IVmwareGuestManager vmManager,
                           IDateTimeService dateTimeService,
                           IEsxiRepository esxiRepository,
                           IAssetRepository assetRepository,
                           IAssetGroupRepository assetGroupRepository,
                           IVmwareGuestRepository vmwareGuestRepository,
                           IDbContextFactory dbContextFactory)
        {
            // Every dependency is checked in turn, and a null throws ArgumentNullException naming
            // that parameter.
            _vCenterClient = vCenterClient ?? throw new ArgumentNullException(nameof(vCenterClient));
            _vmManager = vmManager ?? throw new ArgumentNullException(nameof(vmManager));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _esxiRepository = esxiRepository ?? throw new ArgumentNullException(nameof(esxiRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
            _vmGuestRepo = vmwareGuestRepository ?? throw new ArgumentNullException(nameof(vmwareGuestRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        /// <inheritdoc />
        public Esxi Scan(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasks = null)
        {
            // Only the username is logged; the password goes straight to the client.
            LogSection("ScanEsxi with username: " + username, null, LogLevel.Debug);
            return _vCenterClient.ScanEsxi(username, password, ipAddress, ipv4AndMasks);
        }

        /// <inheritdoc />
        public int SaveOrUpdateData(Esxi esxi, IDbContext dbContext)
        {
            // The using block disposes the manager even when an exception escapes, and every
            // repository call below shares contextManager.Context.
            using (var contextManager =
                new ContextManager(_dbContextFactory, dbContext, null, 54, RalvorixStrings.VmwareNamespaceString))
            {
                LogSection("Saving esxi " + esxi.FullHostName, null, LogLevel.Debug);

                if (esxi.Asset == null)
                {
                    LogSection("esxi.Asset was null " + esxi.FullHostName, null, LogLevel.Debug);
                    // A missing AssetId becomes 0 through GetValueOrDefault before the lookup.
                    esxi.Asset = _assetRepository.GetAsset(esxi.AssetId.GetValueOrDefault(), contextManager.Context);
                }

                // Two divisions by 1024 turn bytes into megabytes, for example 17,179,869,184 /
                // 1024 / 1024 = 16384.
                esxi.Asset.Memory = (decimal?)(esxi.MemorySize / 1024 / 1024); // B-> KB-> MB

                // If RemoveJunk yields null, the null-conditional Trim leaves Processor null.
                esxi.Asset.Processor = esxi.CpuModel.RemoveJunk()?.Trim();
                // Counts comma-separated entries, so "cpu0,cpu1" gives 2 and an empty string gives
                // 1; null descriptions leave the count null.
                esxi.Asset.NrProcessors = esxi.CpuPackagesDescriptions?.Split(',').ToList().Count;
                esxi.Asset.Domain = esxi.DomainName;
                esxi.Asset.BuildNumber = esxi.ProductInfo?.Build;
                esxi.Asset.Version = esxi.ProductInfo?.Version;
                // The bitwise OR adds the VmWare flag and keeps any flags already set by other
                // scanners.
                esxi.Asset.ScannedBy |= ScannedBy.VmWare;
                // Written this way so that both a null and a false lock let the scanned host name
                // overwrite AssetName; only true keeps it.
                if (!(esxi.Asset.AssetNameLock == true))
                {
                    esxi.Asset.AssetName = esxi.FullHostName;
                }

                var toRemove = new List<global::PrineMex.Domain.vCenter.VirtualMachine>();
                // One timestamp is taken for the whole batch, so every machine saved in this call
                // gets the same scan time.
                var scanTime = _dateTimeService.GetDatabaseDateTime();
                // The asset group with id 0 is loaded once, passed to each machine's save and
                // saved again after each retained machine.
                var agModel = _assetGroupRepository.GetAssetGroupById(0, contextManager.Context);

                foreach (var virtualMachine in esxi.VirtualMachines)
                {
                    try
                    {
                        var hasNoConfigName = false;
                        // Used only in log messages: the host name, or the config name when the
                        // host name is empty.
                        var id = string.IsNullOrEmpty(virtualMachine.HostName) ? virtualMachine.ConfigName : virtualMachine.HostName;
                        LogSection("Saving vm " + id, null, LogLevel.Debug);

                        // A machine without a config name is never passed to the guest manager and
                        // is always queued for removal.
                        if (string.IsNullOrWhiteSpace(virtualMachine.ConfigName))
                        {
                            hasNoConfigName = true;
                        }
                        else
                        {
                            _vmManager.CreateOrUpdateVmAssetData(virtualMachine, esxi, scanTime, agModel, contextManager.Context, ScannedBy.VmWare);
                        }

                        // Excluded machines that have a config name are still saved above before
                        // being queued. Removal is deferred to a second loop because removing
                        // during this foreach would change the collection being enumerated.
                        if (virtualMachine.IsExcluded || hasNoConfigName)
                        {
                            toRemove.Add(virtualMachine);
                            continue;
                        }

                        LogSection("Updating and saving AG with model", null, LogLevel.Debug);
                        _assetGroupRepository.UpdateAndSave(agModel, contextManager.Context);
                    }
                    catch (Exception ex)
                    {
                        // ignore the individual errors for vm's
                        LogSection($"Save or update vm failed {virtualMachine.GetIpAddress}, {virtualMachine.GetMacAddress}, {virtualMachine.AssetId}", ex, LogLevel.Debug);
                        // Reverting keeps a failed machine's partial changes out of the next save.
                        // The loop then moves on, and the failed machine stays in the host's list.
                        contextManager.RevertPendingChanges();
                    }
                }
                
                // Has to run before the removals and the final save, because it copies stored
                // values onto the host and deletes the old stored record.
                LogEsxiMessageOutputs(esxi, contextManager.Context);

                foreach (var virtualMachine in toRemove)
                {
                    LogSection("Removing " + virtualMachine.ConfigName + " from esxi", null, LogLevel.Debug);
                    esxi.VirtualMachines.Remove(virtualMachine);
                    // Only a positive Id is deleted from the database; machines without one are
                    // just dropped from the host's list.
                    if (virtualMachine.Id > 0)
                    {
                        _vmGuestRepo.RemoveVirtualMachine(virtualMachine.Id, contextManager.Context);
                    }
                }

                LogSection("Adding/Updating esxi " + esxi.FullHostName, null, LogLevel.Debug);
                // The returned value is the Id of the entity the repository saved.
                return _esxiRepository.AddOrUpdateAndSave(esxi, contextManager.Context).Id;
            }
        }

        /// <summary>
        /// Looks up the stored host by asset id or host id and returns early if none exists.
        /// Otherwise it copies placement and connection fields onto the scanned host, matches
        /// datastores, then removes the stored record and saves.
        /// </summary>
        private void LogEsxiMessageOutputs(Esxi esxi, IDbContext context)
        {
            var localEsxi = _esxiRepository.GetEsxiByAssetIdOrEsxiId(esxi.AssetId.GetValueOrDefault(), esxi.Id, context);
            if (localEsxi == null)
            {
                return;
            }

            LogSection("Updating esxi from localesxi to log:" + esxi.FullHostName, null, LogLevel.Debug);
            esxi.DatacenterId = localEsxi.DatacenterId;
            esxi.EsxiClusterId = localEsxi.EsxiClusterId;
            esxi.AssetId = localEsxi.AssetId;
            esxi.SslThumbprint = localEsxi.SslThumbprint;
            esxi.ManagementServerIp = localEsxi.ManagementServerIp;
            // Unlike the fields above, the IP address comes from the asset assigned in
            // SaveOrUpdateData, not from the stored record.
            esxi.IpAddress = esxi.Asset.IPAddress;
            esxi.ConnectionState = localEsxi.ConnectionState;

            foreach (var datastore in esxi.Datastores)
            {
                // Datastores are matched by the name of their first disk, compared in lower case,
                // so "DISK1" matches "disk1". Two null names also count as a match, and when
                // several stored datastores match, the last one wins.
                if (!datastore.Disks.IsNullOrEmpty())
                {
                    var firstDisk = datastore.Disks.First();
                    foreach (var storedDatastore in localEsxi.Datastores)
                    {
                        if (!storedDatastore.Disks.IsNullOrEmpty())
                        {
                            var storedFirstDisk = storedDatastore.Disks.First();
                            if (firstDisk?.Name?.ToLowerInvariant() == storedFirstDisk?.Name?.ToLowerInvariant())
                            {
                                datastore.DatastoreClusterId = storedDatastore.DatastoreClusterId;
                                datastore.DatacenterId = storedDatastore.DatacenterId;
                            }
                        }
                        else
                        {
                            LogSection(
                                $"{localEsxi.FullHostName}_{datastore.Id} CompareDatastoreTo:{storedDatastore.Id} disks where null!",
                                null,
                                LogLevel.Debug);
                        }
                    }
                }
                else
                {
                    LogSection(
                        $"{localEsxi.FullHostName}_{datastore.Id} datastore disks where null!",
                        null,
                        LogLevel.Debug);
                }
            }

            LogSection("Removing esxi to log:" + localEsxi.FullHostName, null, LogLevel.Debug);
            // SaveChanges runs right away, so the old record is deleted before the caller adds or
            // updates the host.
            _esxiRepository.RemoveEsxi(localEsxi, context);
            context.SaveChanges();
        }

        /// <summary>
        ///     Logs the section.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="logLevel">The log level.</param>
        private void LogSection(string message, Exception exception, LogLevel logLevel)
        {
            // Every message from this class is written under the Vmware log section.
            Logging.LogSection(global::PrineMex.Utilities.Logging.LogSection.Vmware, logLevel, exception, message);
        }
    }
}
