/*
 * Scans a Windows host's Hyper-V guests over WMI and records them in the database. ScanHyperV
 * connects to the host's virtualization namespace, reads the guest list, fills in each guest's
 * memory and MAC addresses from two further queries, and hands the result to UpdateAsset.
 * UpdateAsset matches or creates an asset for each guest, rewrites the host's guest and
 * guest-network rows, and stamps last-scan entries for the host and each linked guest. The three
 * query methods share the ManagementScope that ScanHyperV stores on the asset, so they can only
 * run after it connects, and the two enrichment queries change the objects in the list built by
 * the first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Management;
using EntityFramework.Toolkit;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Extensions;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.HyperV;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using PrineMex.Interfaces;

namespace PrineMex.HyperV
{
    using PrineMex = global::PrineMex;
    public class HypervScanning : IHypervScanning
    {
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IAssetManager _assetManager;
        private readonly IAssetCustomManager _assetCustomManager;
        private readonly IAssetMacAddressManager _assetMacAddressManager;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Resolved once from the container when the type initializes and shared by every instance;
        /// UpdateLastScan uses it to replace last-scan entries.
        /// </summary>
        private static readonly ILastScanRepository LastScanRepository = DiContainer.GetInstance<ILastScanRepository>();

        /// <summary>
        /// Every dependency is required; passing null for any of them throws ArgumentNullException
        /// naming that parameter.
        /// </summary>
        public HypervScanning(IScanConfig scanConfig, IDB db, IAssetManager assetManager, IAssetCustomManager assetCustomManager, IAssetMacAddressManager assetMacAddressManager, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
            _assetCustomManager = assetCustomManager ?? throw new ArgumentNullException(nameof(assetCustomManager));
            _assetMacAddressManager = assetMacAddressManager ?? throw new ArgumentNullException(nameof(assetMacAddressManager));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Returns true once a virtualization namespace connects, even if reading guests or
        /// updating the database fails afterwards, because those errors are caught and logged here;
        /// returns false when the asset may not be scanned for HYPERV or no namespace connects.
        /// </summary>
        public bool ScanHyperV(PrineMex.BaseClasses.Asset myAsset, IDbConnection sqlcon)
        {
            if (!myAsset.OkToScan("HYPERV"))
            {
                return false;
            }

            var myHyperScanTime = false;

            Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, myAsset, "HyperV scan started");

            // The start time is read from the database clock so that the duration computed in
            // UpdateLastScan is measured against the same clock.
            DateTime? startCurrentHyperScan;
            using(var dbContext = _dbContextFactory.Create(sqlcon))
                startCurrentHyperScan = _dateTimeService.GetDatabaseDateTime();

            //we want to see any error comming from this method
            try
            {
                // Hosts from Vista onward are queried through the v2 namespace first; older hosts,
                // and hosts where v2 is missing, use the plain root\virtualization namespace.
                var scope = @"\\" + myAsset.ScanDestination + @"\root\virtualization";
                if (myAsset.WindowsVersion >= WindowsVersions.Vista)
                {
                    scope += "\\v2";
                }

                Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, myAsset, "Namespace: " + scope);
                myAsset.OmsVirtualization = new ManagementScope(scope, myAsset.Options);
                try
                {
                    myAsset.OmsVirtualization.Connect();
                }
                catch (ManagementException namespaceException) when (namespaceException.ErrorCode == ManagementStatus.InvalidNamespace && scope.EndsWith("\\v2"))
                {
                    // Only an invalid-namespace failure on the v2 path is retried: dropping the
                    // last three characters removes \v2, so \\host\root\virtualization\v2 becomes
                    // \\host\root\virtualization. A second failure falls through to the outer
                    // catch.
                    scope = scope.Substring(0, scope.Length - 3);
                    Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, myAsset, "Namespace: " + scope);
                    myAsset.OmsVirtualization = new ManagementScope(scope, myAsset.Options);
                    myAsset.OmsVirtualization.Connect();
                }
                myHyperScanTime = true;

                // Order matters: the memory and MAC queries attach data to the objects in the list
                // built here, and UpdateAsset needs both filled in.
                var hyperHosts = GetHyperVVmInfo(myAsset);
                GetMemoryPerVm(myAsset, hyperHosts);
                GetMacAddressesPerVm(myAsset, hyperHosts);
                UpdateAsset(myAsset, sqlcon, hyperHosts, startCurrentHyperScan);
            }
            catch (ManagementException e)
            {
                // A missing namespace or class is logged as Hyper-V not being present on the
                // asset; any other WMI error is logged with its exception.
                if (e.ErrorCode == ManagementStatus.InvalidNamespace || e.ErrorCode == ManagementStatus.InvalidClass)
                {
                    Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, "Asset does not have Hyper-V enabled");
                }
                else
                {
                    Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, myAsset, e);
                }
            }
            catch (Exception e)
            {
                Logging.DBG(myAsset, e);
            }
            Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, myAsset, "HyperV scan done");

            return myHyperScanTime;
        }

        /// <summary>
        /// Builds one entry per Msvm_ComputerSystem row whose element name differs from its name,
        /// taking the element name as the display name and the name as the SystemName that later
        /// queries match on. Errors are logged, not thrown, so a failure part way returns the
        /// guests read so far, or an empty list.
        /// </summary>
        private static List<HyperVVmInfo> GetHyperVVmInfo(IAsset a)
        {
            var vms = new List<HyperVVmInfo>();
            // The enumeration is forward-only, returns immediately and has a 15-minute timeout, so
            // results can be walked once; each object is disposed after it is read.
            using (var name = new ManagementObjectSearcher("SELECT elementname,enabledstate,healthstate,name FROM Msvm_ComputerSystem where elementname <> name")
            {
                Options = { ReturnImmediately = true, Rewindable = false, Timeout = new TimeSpan(0, 15, 0) },
                Scope = a.OmsVirtualization
            })
            {
                try
                {
                    foreach (var host in name.Get())
                    {
                        var hyperHost = new HyperVVmInfo
                        {
                            Name = host["elementname"].ToString(),
                            SystemName = host["name"].ToString(),
                            Healthstate = Convert.ToInt32(host["healthstate"]),
                            Enabledstate = Convert.ToInt32(host["enabledstate"]),
                        };

                        Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, a, "Found VM: " + hyperHost.Name);

                        vms.Add(hyperHost);
                        host.Dispose();
                    }
                }
                catch (ManagementException managementException)
                {
                    if (managementException.ErrorCode == ManagementStatus.InvalidNamespace || managementException.ErrorCode == ManagementStatus.InvalidClass)
                    {
                        Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, a, managementException);
                    }
                    else
                    {
                        Logging.DBG(a, managementException);
                    }
                }
                catch (Exception exception)
                {
                    Logging.DBG(a, exception);
                }
            }

            return vms;
        }

        /// <summary>
        /// Adds a colon-formatted MAC to every guest whose SystemName appears inside the port
        /// setting's InstanceID; a port matching several guests is added to each, and a guest with
        /// no matching port keeps whatever list it had. An error is logged and ends the loop,
        /// leaving earlier additions in place.
        /// </summary>
        private static void GetMacAddressesPerVm(IAsset a, IReadOnlyCollection<HyperVVmInfo> hosts)
        {
            using (var name = new ManagementObjectSearcher("SELECT Address, InstanceID FROM Msvm_SyntheticEthernetPortSettingData")
            {
                Options = { ReturnImmediately = true, Rewindable = false, Timeout = new TimeSpan(0, 15, 0) },
                Scope = a.OmsVirtualization
            })
            {
                try
                {
                    foreach (var host in name.Get())
                    {
                        foreach (var hyperVVmInfo in hosts.Where(hyperHost => host["InstanceID"].ToString().Contains(hyperHost.SystemName)))
                        {
                            hyperVVmInfo.MacAddresses.Add(DesignMacAddress(host["Address"].ToString()));
                            Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, a, hyperVVmInfo.Name + " has MAC address " + DesignMacAddress(host["Address"].ToString()));
                        }
                        host.Dispose();
                    }
                }
                catch (ManagementException managementException)
                {
                    if (managementException.ErrorCode == ManagementStatus.InvalidNamespace || managementException.ErrorCode == ManagementStatus.InvalidClass)
                    {
                        Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, a, managementException);
                    }
                    else
                    {
                        Logging.DBG(a, managementException);
                    }
                }
                catch (Exception exception)
                {
                    Logging.DBG(a, exception);
                }
            }
        }

        /// <summary>
        /// Sets TotalMemory to the VirtualQuantity text of each memory setting whose InstanceID
        /// contains the guest's SystemName. If several settings match one guest, the last one read
        /// wins, and a guest with none keeps its previous value. The value stays a string here and
        /// is parsed later in GetHyperVGuestAsset.
        /// </summary>
        private static void GetMemoryPerVm(IAsset a, IReadOnlyCollection<HyperVVmInfo> hosts)
        {
            using (var name = new ManagementObjectSearcher("SELECT VirtualQuantity, InstanceID FROM Msvm_MemorySettingData")
            {
                Options = { ReturnImmediately = true, Rewindable = false, Timeout = new TimeSpan(0, 15, 0) },
                Scope = a.OmsVirtualization
            })
            {
                try
                {
                    foreach (var host in name.Get())
                    {
                        foreach (var hyperVVmInfo in hosts.Where(hyperHost => host["InstanceID"].ToString().Contains(hyperHost.SystemName)))
                        {
                            hyperVVmInfo.TotalMemory = host["VirtualQuantity"].ToString();
                            Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, a, hyperVVmInfo.Name + " has " + hyperVVmInfo.TotalMemory + " memory");
                        }
                        host.Dispose();
                    }
                }
                catch (ManagementException managementException)
                {
                    if (managementException.ErrorCode == ManagementStatus.InvalidNamespace || managementException.ErrorCode == ManagementStatus.InvalidClass)
                    {
                        Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, a, managementException);
                    }
                    else
                    {
                        Logging.DBG(a, managementException);
                    }
                }
                catch (Exception exception)
                {
                    Logging.DBG(a, exception);
                }
            }
        }

        #region Update database

        /// <summary>
        /// Rewrites the host's guest rows and each guest's MAC rows, then refreshes last-scan
        /// entries. affectedAssets starts with the host and gains each distinct guest asset found
        /// or created, so a guest asset linked to two VMs is counted once.
        /// </summary>
        public void UpdateAsset(PrineMex.BaseClasses.Asset hostAsset, IDbConnection dbConnection, List<HyperVVmInfo> hypervGuestVmsInfo, DateTime? startCurrentHyperScan)
        {
            var affectedAssets = new List<int> { hostAsset.AssetIdNumeric };

            using (var alreadyExistingHyperVGuests = new DataTable())
            {
                using (var dataAdapter = _db.NewDbDataAdapter())
                {
                    using (var selectCommand = _db.NewDbCommand("select * from tblHyperVGuest where AssetID = @assetid", dbConnection))
                    {
                        dataAdapter.SelectCommand = selectCommand;
                        _db.AddParameterWithValue(dataAdapter.SelectCommand, "@assetid", hostAsset.AssetIdNumeric);

                        dataAdapter.Fill(alreadyExistingHyperVGuests);
                        // The scanned rows built below never set lastchanged; allowing null here
                        // carries over to the clone, so those rows can be added.
                        alreadyExistingHyperVGuests.Columns["lastchanged"].AllowDBNull = true;

                        // Clone copies the schema of the stored rows but none of their data, so
                        // the scanned rows line up column for column with the rows read from
                        // tblHyperVGuest.
                        using (DataTable hyperVGuests = alreadyExistingHyperVGuests.Clone())
                        {
                            foreach (var vm in hypervGuestVmsInfo)
                            {
                                // Finds or creates the guest's asset; a null result, for example
                                // when the HyperV virtual machine type is excluded, leaves
                                // GuestAssetId unset on the row.
                                var asset = GetHyperVGuestAsset(hostAsset, vm, dbConnection);

                                var dr = hyperVGuests.NewRow();
                                dr["AssetID"] = hostAsset.AssetIdNumeric;
                                dr["Name"] = vm.Name;
                                dr["Enabledstate"] = vm.Enabledstate;
                                dr["Healthstate"] = vm.Healthstate;
                                // A guest that matched no memory setting has a null TotalMemory,
                                // which is stored as DBNull.
                                dr["Memory"] = vm.TotalMemory ?? (object)DBNull.Value;
                                dr["instanceID"] = vm.SystemName;

                                if (asset != null)
                                {
                                    dr["GuestAssetId"] = asset.Id;

                                    if (!affectedAssets.Contains(asset.Id))
                                    {
                                        affectedAssets.Add(asset.Id);
                                    }
                                }

                                hyperVGuests.Rows.Add(dr);
                            }

                            Logging.LogSection(LogSection.ExtraScan, LogLevel.Medium, hostAsset, $"{alreadyExistingHyperVGuests.Rows.Count} existing Vms, {hyperVGuests.Rows.Count} scanned");
                            // Both the stored and the scanned tables go to CommitChanges; then the
                            // stored table is written back through the same adapter whose select
                            // command loaded it.
                            AssetDataWriter.CommitChanges("HYPERV", alreadyExistingHyperVGuests, hyperVGuests, "tblHyperVGuest", hostAsset, dbConnection);
                            TableUpdater.UpdateTable(dataAdapter, "WMItblHyperVGuest", alreadyExistingHyperVGuests, dbConnection);
                        }
                    }
                }
            }

            // Runs after the guest table is written, because each guest's hypervguestid is looked
            // up from tblhypervguest by host asset ID and InstanceID.
            foreach (var vm in hypervGuestVmsInfo)
            {
                using (var alreadyExistingMacAddresses = new DataTable())
                {
                    using var dataAdapter = _db.NewDbDataAdapter();
                    using var selectCommand = _db.NewDbCommand("select * from tblHyperVGuestNetwork where hypervguestid = @id", dbConnection);
                    dataAdapter.SelectCommand = selectCommand;

                    var hyperVGuestId = Utils.FixDbNullInt(_db.ExecuteScalar(dbConnection, "select hypervguestid from tblhypervguest where assetid = @assetid and InstanceID = @id", _db.NewDBParameter("@assetid", hostAsset.AssetIdNumeric), _db.NewDBParameter("@id", vm.SystemName)));

                    // The select command's @id parameter is added only once the guest ID is known,
                    // so the fill below loads that guest's stored MAC rows.
                    _db.AddParameterWithValue(dataAdapter.SelectCommand, "@id", hyperVGuestId);

                    dataAdapter.Fill(alreadyExistingMacAddresses);
                    alreadyExistingMacAddresses.Columns["lastchanged"].AllowDBNull = true;

                    using (DataTable hyperVGuestNetwork = alreadyExistingMacAddresses.Clone())
                    {

                        // One row per MAC collected by GetMacAddressesPerVm; a guest with no MACs
                        // produces an empty scanned table.
                        foreach (var macAddress in vm.MacAddresses)
                        {
                            var dr = hyperVGuestNetwork.NewRow();
                            dr["HyperVGuestID"] = hyperVGuestId;
                            dr["MacAddress"] = macAddress;


                            hyperVGuestNetwork.Rows.Add(dr);
                        }

                        AssetDataWriter.CommitChanges("HYPERV", alreadyExistingMacAddresses, hyperVGuestNetwork, "tblHyperVGuestNetwork", hostAsset, dbConnection);
                        TableUpdater.UpdateTable(dataAdapter, "WMItblHyperVGuestNetwork", alreadyExistingMacAddresses, dbConnection);
                    }
                }
            }

            using (var dbContext = _dbContextFactory.Create(dbConnection))
            {
                UpdateLastScan(affectedAssets, dbContext, startCurrentHyperScan);
            }
        }

        /// <summary>
        /// Returns an asset already matched by MAC or by SystemName through GetHyperVAssetWithMac;
        /// otherwise a newly added HyperV asset, or null when that asset type is excluded from
        /// creation.
        /// </summary>
        private Asset GetHyperVGuestAsset(IAsset host, HyperVVmInfo vm, IDbConnection dbConnection)
        {
            using var dbContext = _dbContextFactory.Create(dbConnection);

            // mac is the first MAC or empty. assetUnique is the first MAC when the list has
            // entries and that MAC is not blacklisted, and falls back to SystemName when the first
            // MAC is blacklisted or there are none; a null first entry gives an empty string.
            var mac = vm.MacAddresses != null && vm.MacAddresses.Count > 0 ? vm.MacAddresses[0] : string.Empty;
            var assetUnique = !vm.MacAddresses.IsNullOrEmpty() ? (vm.MacAddresses[0] == null || !_scanConfig.MacAddressBlackListFilter.IsMatch(vm.MacAddresses[0]) ? (vm.MacAddresses != null && vm.MacAddresses.Count > 0 && (vm.MacAddresses[0] != null) ? vm.MacAddresses[0] : string.Empty) : vm.SystemName) : vm.SystemName;
            // Guests inherit the host's location, or 0 when the host asset is not found.
            var location = _assetManager.GetAsset(host.AssetIdNumeric, dbContext)?.LocationID ?? 0;
            decimal? memory = null;

            // Memory text that does not parse as a decimal, such as an empty or non-numeric value,
            // leaves memory null; "4096" becomes 4096.
            if (!String.IsNullOrEmpty(vm.TotalMemory))
            {
                var parsedMemory = decimal.TryParse(vm.TotalMemory, out var mem);

                if (parsedMemory)
                {
                    memory = mem;
                }
            }

            if (vm.MacAddresses != null)
            {
                var hyperVAssetWithMac = GetHyperVAssetWithMac(vm, mac, assetUnique, location, memory, dbContext);

                if (hyperVAssetWithMac != null)
                    return hyperVAssetWithMac;
            }

            // A non-null exclusion entry for the HyperV virtual machine type stops a new asset
            // from being created, so the caller records the guest without an asset link.
            var tsysAssetType = _scanConfig.TsysAssetTypeExclude.GetData((int)AssetTypes.HyperVVirtualMachine);
            if (tsysAssetType != null) return null;

            return _assetManager.AddAndSaveHyperV(dbContext, vm.Name, host.LoggedOn, mac, assetUnique, location, memory, "Microsoft Corporation",
                                          "Virtual Machine", _scanConfig.ThisServer);
        }

        /// <summary>
        /// Tries each non-blacklisted MAC in order and uses the first one that already belongs to
        /// an asset, registering that MAC against the asset when no asset has it on record. If none
        /// matches and the list is empty or matched by the blacklist filter, an asset whose unique
        /// key equals the guest's SystemName is used instead; otherwise returns null.
        /// </summary>
        private Asset GetHyperVAssetWithMac(HyperVVmInfo vm, string mac, string assetUnique, int location, decimal? memory, IDbContext dbContext)
        {
            foreach (var macAddress in vm.MacAddresses)
            {
                if (_scanConfig.MacAddressBlackListFilter.IsMatch(macAddress))
                {
                    continue;
                }

                var assetWithMacAddress = _assetManager.GetAssetByMacAddress(macAddress, dbContext);

                if (assetWithMacAddress == null) continue;


                var assetIdsForMac = _assetMacAddressManager.GetAllAssetIdsByMacAddress(macAddress, dbContext);

                if (assetIdsForMac.Count <= 0)
                {
                    var newAssetMacAddress = new AssetMacAddress()
                    {
                        AssetID = assetWithMacAddress.Id,
                        LastChanged = _dateTimeService.GetDatabaseDateTime(),
                        Mac = macAddress
                    };
                    _assetMacAddressManager.CreateMacAddress(newAssetMacAddress, dbContext);
                }

                return AssignVmToAsset(vm, assetWithMacAddress, assetUnique, mac, location, memory, dbContext);
            }

            if (vm.MacAddresses.IsNullOrEmpty() || _scanConfig.MacAddressBlackListFilter.IsMatch(vm.MacAddresses))
            {
                var assetWithSerial = _assetManager.GetAssetByAssetUnique(vm.SystemName, dbContext);

                if (assetWithSerial != null)
                {
                    return AssignVmToAsset(vm, assetWithSerial, assetUnique, mac, location, memory, dbContext);
                }
            }

            return null;
        }

        /// <summary>
        /// Only assets already typed as a HyperV virtual machine have their name, MAC, unique key
        /// and location overwritten. Any matched asset gets memory, scan server, last-seen time,
        /// MAC bookkeeping and the HyperV scanned-by flag, and is then saved.
        /// </summary>
        private Asset AssignVmToAsset(HyperVVmInfo vm, Asset asset, string assetUnique, string mac, int location, decimal? memory, IDbContext dbContext)
        {
            if (asset.Assettype == AssetTypes.HyperVVirtualMachine)
            {
                // A null lock counts as unlocked: !null is null, and ?? true turns that into true,
                // so only a lock of true keeps the existing name.
                if (!asset.AssetNameLock ?? true)
                {
                    asset.AssetName = vm.Name;
                }

                asset.Mac = mac;
                asset.AssetUnique = assetUnique;
                asset.LocationID = location;
            }

            asset.Memory = memory;
            asset.Scanserver = _scanConfig.ThisServer;
            asset.Lastseen = _dateTimeService.GetDatabaseDateTime();

            var macToUpdate = new AssetMacAddress()
            {
                AssetID = asset.Id,
                LastChanged = _dateTimeService.GetDatabaseDateTime(),
                Mac = mac
            };
            var isMacAddressRegistered = false;
            // An existing entry with the same asset ID and MAC only has its time refreshed, so
            // repeated scans do not add duplicate MAC entries.
            foreach (var scannedMacAddress in asset.AssetMacAddresses)
            {
                if (scannedMacAddress != null && macToUpdate.AssetID == scannedMacAddress.AssetID && macToUpdate.Mac == scannedMacAddress.Mac)
                {
                    isMacAddressRegistered = true;
                    scannedMacAddress.LastChanged = _dateTimeService.GetDatabaseDateTime();
                }
            }
            if (!isMacAddressRegistered)
            {
                asset.AssetMacAddresses.Add(macToUpdate);
            }

            // When no asset has this MAC on record, a fresh active custom record is added.
            // Otherwise the first listed asset ID that has a custom record supplies it:
            // manufacturer and model are set unless locked, an inactive state is reactivated when
            // this server's MAKEACTIVE is on, and that record replaces the asset's custom list.
            var assetIdsForMac = _assetMacAddressManager.GetAllAssetIdsByMacAddress(mac, dbContext);
            if (assetIdsForMac.Count <= 0)
            {
                asset.AssetCustom.Add(new AssetCustom { Manufacturer = "Microsoft Corporation", Model = "Virtual Machine", State = (int)Asset.AssetState.Active });
            }
            else
            {
                var thisServer = _scanConfig.TsysAsServersCache.ThisServer;
                var dateTime = _dateTimeService.GetDatabaseDateTime();
                foreach (var assetId in assetIdsForMac)
                {
                    var assetCustom = _assetCustomManager.GetAssetCustomByAssetId(assetId, dbContext);
                    if (assetCustom != null)
                    {
                        if (thisServer != null && thisServer.MAKEACTIVE && assetCustom.State == (int)Asset.AssetState.Inactive)
                        {
                            assetCustom.State = (int)Asset.AssetState.Active;
                            assetCustom.Lastchanged = dateTime;
                        }

                        if (!assetCustom.ManufacturerLock ?? true)
                        {
                            assetCustom.Manufacturer = "Microsoft Corporation";
                            assetCustom.Lastchanged = dateTime;
                        }

                        if (!assetCustom.ModelLock ?? true)
                        {
                            assetCustom.Model = "Virtual Machine";
                            assetCustom.Lastchanged = dateTime;
                        }

                        asset.AssetCustom = new List<AssetCustom>() { assetCustom };

                        break;
                    }
                }
            }

            // Bitwise OR adds the HyperV flag and keeps flags set by other scans.
            asset.ScannedBy |= ScannedBy.HyperV;

            _assetManager.UpdateAndSave(asset, dbContext);

            return asset;
        }

        #endregion

        #region Util

        /// <summary>
        /// Formats the first twelve characters as six colon-separated pairs, so 001122334455
        /// becomes 00:11:22:33:44:55; any extra characters are ignored. Shorter or null input makes
        /// Substring or the call fail, which is caught and returns the error text instead.
        /// </summary>
        private static string DesignMacAddress(string input)
        {
            var mac = string.Empty;
            try
            {
                for (var i = 0; i <= 10; i = i + 2)
                {
                    mac = mac + input.Substring(i, 2) + ":";
                }

                mac = mac.TrimEnd(':');
            }
            catch (Exception ex)
            {
                mac = "Error retrieving value";
                Logging.Info(ex, "Error during design mac address");
            }
            return mac;
        }

        /// <summary>
        /// Does nothing without a start time or asset IDs. Scan time is the number of seconds
        /// between the start and the current database time, so a start 42.5 seconds earlier gives
        /// 42.5. Each asset's existing Hypervscan entry is removed before a new one is added,
        /// leaving one entry per asset.
        /// </summary>
        private void UpdateLastScan(List<int> assetIds, IDbContext dbContext, DateTime? startCurrentHyperScan)
        {
            if (startCurrentHyperScan.HasValue && assetIds.Count > 0)
            {
                var currentTime = _dateTimeService.GetDatabaseDateTime();
                var scanTime = Convert.ToDecimal(currentTime.Subtract(startCurrentHyperScan.Value).TotalSeconds);

                LastScan lastScan;
                foreach (var assetId in assetIds)
                {
                    lastScan = LastScanRepository.GetLastScanByAssetIdAndCode(assetId, WaitTimeType.Hypervscan, dbContext);

                    if (lastScan != null)
                    {
                        LastScanRepository.RemoveAndSave(lastScan, dbContext);
                    }

                    lastScan = new LastScan()
                    {
                        AssetID = assetId,
                        CFGcode = (int)WaitTimeType.Hypervscan,
                        Scantime = scanTime,
                        Lasttime = currentTime
                    };

                    LastScanRepository.AddAndSave(lastScan, dbContext);
                }

            }
        }

        #endregion
    }


}
