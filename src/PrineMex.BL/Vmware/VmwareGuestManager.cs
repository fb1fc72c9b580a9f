/*
 * Matches a scanned VMware virtual machine to an existing asset record or creates a new one, then
 * fills in its attributes and MAC addresses and saves it. CreateOrUpdateVmAssetData is the entry
 * point: it finds the asset, links it to the VM, calls SetVmAttributes, checks exclusion, then
 * runs UpdateVmMacAddresses and persists the asset. The asset and MAC repositories come from
 * RepositoryBuilder, while the others are injected. All database work goes through the IDbContext
 * that the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IBL.Vmware;
using PrineMex.IDL;
using PrineMex.IDL.Vmware;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using EntityFramework.Toolkit;

namespace PrineMex.BL.Vmware
{
    public class VmwareGuestManager : IVmwareGuestManager
    {
        private readonly IScanConfig scanConfig;
        private readonly ITsysIpLocations tsysIpLocations;
        private readonly IAssetMacAddressRepository assetMacAddressRepository;
        private readonly IAssetRepository assetRepository;
        private readonly IVmwareGuestRepository vmwareGuestRepository;

        public VmwareGuestManager(IScanConfig scanConfig, IVmwareGuestRepository vmwareGuestRepository, ITsysIpLocations tsysIpLocations)
        {
            this.vmwareGuestRepository = vmwareGuestRepository ?? throw new ArgumentNullException(nameof(vmwareGuestRepository));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.tsysIpLocations = tsysIpLocations ?? throw new ArgumentNullException(nameof(tsysIpLocations));
            // These two repositories are resolved from RepositoryBuilder rather than injected, so
            // the constructor cannot replace them.
            this.assetMacAddressRepository = RepositoryBuilder.GetRepository<IAssetMacAddressRepository>();
            this.assetRepository = RepositoryBuilder.GetRepository<IAssetRepository>();
        }

        public void CreateOrUpdateVmAssetData(VirtualMachine vm, Esxi esxi, DateTime currentDbDateTime, AssetGroup assetGroup, IDbContext context, ScannedBy scannedBy = ScannedBy.Vmware)
        {
            // The name is only used in log messages.
            var name = string.IsNullOrEmpty(vm.HostName) ? vm.ConfigName : vm.HostName;
            var macAddress = vm.GetMacAddress?.ToLowerInvariant();
            // Lookup order when a MAC is present: the asset unique key, then the MAC address
            // table, then the UUID. Without a MAC, only the UUID is tried. The MAC is lowercased
            // for lookup, but it is stored uppercased below.
            var asset = !string.IsNullOrWhiteSpace(macAddress) ? assetRepository.GetAssetByAssetUnique(macAddress, context) ?? assetRepository.GetAssetByMacAddress(macAddress, context) ?? assetRepository.GetAssetByUuid(vm.Uuid, context) : assetRepository.GetAssetByUuid(vm.Uuid, context);
            if (asset == null)
            {
                // As a last resort the asset is matched by config name, not host name. Its unique
                // key is then rewritten to the uppercase MAC, or to the UUID if there is no MAC.
                var vmAsset = assetRepository.GetAssetByName(vm.ConfigName, context);
                if (vmAsset != null)
                {
                    vm.AssetId = vmAsset.Id;
                    asset = vmAsset;
                    asset.AssetUnique = !string.IsNullOrWhiteSpace(macAddress) ? macAddress.ToUpperInvariant() : vm.Uuid;
                }
                else
                {
                    //VM must create a new asset:
                    DoLog($"{name} NewVmAsset", null, LogLevel.Highest);
                    // A new asset has Id 0. If the VM has no UUID, it takes the new key when that
                    // key parses as a GUID, or else a fresh GUID.
                    asset = GetVmAsset(vm, currentDbDateTime);
                    vm.AssetType = AssetTypes.DiscoveredVirtualMachine;
                    if (string.IsNullOrWhiteSpace(vm.Uuid))
                        vm.Uuid = Guid.TryParse(asset.AssetUnique, out var guid) ? guid.ToString() : Guid.NewGuid().ToString();
                }
            }
            else
            {
                vm.AssetId = asset.Id;
                if (!string.IsNullOrWhiteSpace(asset.AssetUnique))
                {
                    // A key containing "uuid=" is always replaced by the uppercase MAC, or by the
                    // UUID when there is no MAC.
                    if (asset.AssetUnique.Contains(@"uuid="))
                    {
                        asset.AssetUnique = !string.IsNullOrWhiteSpace(macAddress) ? macAddress.ToUpperInvariant() : vm.Uuid;
                    }
                    else if (!string.IsNullOrWhiteSpace(macAddress) || !string.IsNullOrWhiteSpace(vm.Uuid))
                    {
                        // Only a key that is a bare GUID is replaced. For example, a GUID key with
                        // MAC "00:50:56:aa:bb:cc" becomes "00:50:56:AA:BB:CC". Any other key form
                        // is kept.
                        if (Guid.TryParse(asset.AssetUnique, out _))
                            asset.AssetUnique = !string.IsNullOrWhiteSpace(macAddress) ? macAddress.ToUpperInvariant() : vm.Uuid; //MAC takes precedence for AssetUnique.
                    }
                }
            }

            // Id 0 means the host has not been saved yet, so the existing HostId is kept.
            if (esxi.Id != 0)
                vm.HostId = esxi.Id;

            // The flags are OR-ed, so earlier scan sources stay recorded on the asset.
            if (asset != null)
                asset.ScannedBy |= scannedBy;

            vm.Asset = asset;

            DoLog($"{name} VmAsset", null, LogLevel.Highest);
            // This must run after vm.Asset is assigned, because SetVmAttributes reads and writes
            // vm.Asset.
            SetVmAttributes(vm, currentDbDateTime);

            // Exclusion is checked after the attributes are set, so the rules see the current IP,
            // name and domain. An excluded VM returns before the MAC update and the save.
            vm.IsExcluded = scanConfig.AssetIsExcluded(vm.Asset);
            if (vm.IsExcluded)
            {
                DoLog($"{name} vm.IsExcluded", null, LogLevel.Highest);
                return;
            }

            // Only a new, unsaved asset is added to the group.
            if (asset.Id == 0)
            {
                assetGroup.Assets.Add(asset);
            }

            DoLog($"{name} UpdateVmMacAddresses", null, LogLevel.Highest);
            UpdateVmMacAddresses(vm, context);

            DoLog($"{name} Storing changes to db", null, LogLevel.Highest);

            ((IRepositoryBase<Asset>) assetRepository).AddOrUpdateAndSave(asset, context);
        }

        /// <summary>
        /// Deletes every non-manual MAC of the asset and saves that removal immediately. It then
        /// adds each incoming MAC unless the asset already has it (manual ones survive) or another
        /// asset uses it. The additions are saved by the caller's AddOrUpdateAndSave. guest.Asset
        /// must not be null.
        /// </summary>
        public void UpdateVmMacAddresses(VirtualMachine guest, IDbContext dbContext)
        {
            var assetMacAddressesToRemove = guest.Asset.AssetMacAddresses.Where(t => !t.ManualMAC).ToList();
            assetMacAddressRepository.RemoveAndSaveMultiple(assetMacAddressesToRemove, dbContext);

            guest.Asset.AssetMacAddresses.RemoveAll(t => t.ManualMAC == false);
            // A single query checks all incoming MACs, instead of one query per MAC.
            var macsBelongToDifferentAssets = assetMacAddressRepository.FilterOnMacsInUse(guest.AssetMacAddresses.Select(t => t.Mac).ToArray(), dbContext).ToList();

            foreach (var incommingMac in guest.AssetMacAddresses)
            {
                var assetContainsIncommingMac = guest.Asset.AssetMacAddresses.Any(t => t.Mac == incommingMac.Mac);
                var macBelongsToDifferentAsset = macsBelongToDifferentAssets.Any(t => t == incommingMac.Mac);
                if (!assetContainsIncommingMac && !macBelongsToDifferentAsset)
                {
                    guest.Asset.AssetMacAddresses.Add(incommingMac);
                }
            }
        }

        /// <summary>
        /// A null lock counts as unlocked, because !null ?? true gives true. Manufacturer falls
        /// back to "VMware, INC." when version contains "for ESXi", and otherwise to an empty
        /// string; version must not be null. SystemSku, Contact and Location are cleared when
        /// unlocked. Lastchanged is always set.
        /// </summary>
        public void CheckAssetCustomLocks(AssetCustom assetCustom, DateTime dbDateTime, string version, string model = null, string serial = null, string manufacturer = null)
        {
            if (!assetCustom.ManufacturerLock ?? true)
                assetCustom.Manufacturer = !string.IsNullOrWhiteSpace(manufacturer) 
                    ? manufacturer 
                    : version.Contains(@"for ESXi") 
                        ? "VMware, INC."
                        : string.Empty;

            if (!assetCustom.ModelLock ?? true) assetCustom.Model = model;
            if (!assetCustom.SerialnumberLock ?? true) assetCustom.Serialnumber = serial;
            if (!assetCustom.LockSystemSku ?? true) assetCustom.SystemSku = null;
            if (!assetCustom.ContactLock ?? true) assetCustom.Contact = null;
            if (!assetCustom.LocationLock ?? true) assetCustom.Location = null;
            assetCustom.Lastchanged = dbDateTime;
        }

        public void UpdateGuestAssetId(int oldGuestAssetId, int newGuestAssetId, IDbContext context)
        {
            vmwareGuestRepository.UpdateGuestAssetId(oldGuestAssetId, newGuestAssetId, context);
        }

        /// <summary>
        /// Convert.ToInt32 turns null into 0 and throws FormatException on non-numeric text.
        /// </summary>
        public void UpdateGuestAssetId(string oldGuestAssetId, string newGuestAssetId, IDbContext context)
        {
            UpdateGuestAssetId(Convert.ToInt32(oldGuestAssetId), Convert.ToInt32(newGuestAssetId), context);
        }

        #region Privates

        /// <summary>
        /// Builds an unsaved asset (Id 0) whose uppercased key comes from Asset.CreateAssetUnique
        /// using the MAC, IPv4 and UUID.
        /// </summary>
        private static Asset GetVmAsset(VirtualMachine vm, DateTime currentDbDateTime)
        {
            return new Asset
            {
                AssetUnique = Asset.CreateAssetUnique(AssetTypes.DiscoveredVirtualMachine, string.Empty, string.Empty, vm.GetMacAddress, vm.Ipv4Address, string.Empty, string.Empty, vm.Uuid).ToUpperInvariant(),
                Firstseen = currentDbDateTime,
                Assettype = AssetTypes.DiscoveredVirtualMachine,
                AssetTypeLock = false,
                AssetCustom = new List<AssetCustom>
                {
                    new AssetCustom
                    {
                        Manufacturer = vm.Version.Contains(@"for ESXi")
                            ? "VMware, INC."
                            : string.Empty
                    }
                },
                ManualMAC = false,
                Mac = !string.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : string.Empty
            };                        
        }

        private void SetVmAttributes(VirtualMachine vm, DateTime currentDbDateTime)
        {
            // Assets of any other type keep their own data, because the VMware scan only
            // overwrites discovered virtual machines.
            if (vm.Asset.Assettype != AssetTypes.DiscoveredVirtualMachine)
                return;
            var ip = vm.GetIpAddress;
            // With no guest IP, the asset keeps its previous IP, which is then used for the
            // location lookup.
            if (!string.IsNullOrWhiteSpace(ip))
            {
                vm.Asset.IPAddress = ip;
                vm.Asset.IPNumeric = IpTools.IPtoIPnumeric(ip);
            }

            vm.Asset.Scanserver = scanConfig.ThisServer;

            vm.Asset.ServiceVersion = scanConfig.ServiceVersion;
            vm.Asset.Lastseen = currentDbDateTime;
            vm.Asset.Lasttried = currentDbDateTime;
            var locationId = tsysIpLocations?.GetLocationIdForIp(vm.Asset.IPAddress);
            // A missing location or location 0 is stored as -1.
            vm.Asset.LocationID = locationId == 0 || locationId == null ? -1 : locationId.Value;
            
            vm.Asset.FQDN = vm.Fqdn;

            if (string.IsNullOrWhiteSpace(vm.Asset.Mac))
                vm.Asset.Mac = !string.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : string.Empty;

            var domain = vm.DomainName;
            if (!string.IsNullOrWhiteSpace(domain))
            {
                vm.Asset.Domain = domain.Contains("@") && domain.Contains(".")
                    ? domain.Remove(domain.Length - 1 - domain.Split('.').Last().Length) // Host@domain
                    : domain;
            } else {
                // With no domain but a host name, the domain becomes WORKGROUP when there are no
                // custom records. When there are, it becomes WORKGROUP only if the guest OS name
                // is set and does not mention microsoft, and null otherwise.
                if (!string.IsNullOrWhiteSpace(vm.HostName))
                {
                    if (!vm.Asset.AssetCustom.IsNullOrEmpty())
                        vm.Asset.Domain = !string.IsNullOrWhiteSpace(vm.GuestFullName) && !vm.GuestFullName.ToLowerInvariant().Contains("microsoft") ? "WORKGROUP" : null;
                    else 
                        vm.Asset.Domain = "WORKGROUP";
                }
            }

            if (!vm.Asset.Descriptionlock ?? true)
                vm.Asset.Description = vm.ConfigName;

            if (!vm.Asset.AssetNameLock ?? true)
                vm.Asset.AssetName = new[] {vm.HostName, vm.ConfigName, vm.Ipv4Address, vm.GetUniqueIdentifier()}.Coalesce();            

            // Only the first custom record is updated. Model and serial are not passed, so they
            // are set to null wherever they are unlocked.
            if (!vm.Asset.AssetCustom.IsNullOrEmpty())
            {
                var assetCustom = vm.Asset.AssetCustom.First();
                CheckAssetCustomLocks(assetCustom, currentDbDateTime, vm.Version);
            }

            // The default is applied last, so the description and name above see the raw, possibly
            // null, config name.
            vm.ConfigName = vm.ConfigName ?? @"Unknown Object";
        }

        #endregion

        /// <summary>
        /// All messages from this class go to the Vmware log section.
        /// </summary>
        private void DoLog(string message, Exception exception, LogLevel logLevel)
        {
            Logging.LogSection(LogSection.Vmware, logLevel, exception, message);
        }
    }
}
