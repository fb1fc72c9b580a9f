/*
 * Central asset service in which most methods forward to the asset repository with the caller's
 * context. For Hyper-V guests it uses the custom and MAC address managers to build a new asset,
 * saves it, then puts it in the default asset group. IsScanNow uses the asset's last-seen time, a
 * wait period and database time from the date-time service to decide whether a scan should be
 * reported.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Utilities.BaseClasses;
using System.Linq.Expressions;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Logging;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;

namespace PrineMex.BL {
    /// <inheritdoc cref="IAssetManager"/>
    public class AssetManager : IAssetManager {

        private readonly IAssetRepository _assetRepository;
        private readonly IAssetCustomManager _assetCustomManager;
        private readonly IAssetMacAddressManager _assetMacAddressManager;
        private readonly IAssetGroupManager _assetGroupManager;
        private readonly Utilities.IDateTimeService _dateTimeService;
        /// <summary>
        /// Used only by IsScanNow, where a ContextManager receives both this factory and the
        /// caller's context.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;

        public AssetManager(IAssetRepository assetRepository, IAssetCustomManager assetCustomManager, IAssetMacAddressManager assetMacAddressManager, IAssetGroupManager assetGroupManager, Utilities.IDateTimeService dateTimeService, IDbContextFactory dbContextFactory) {
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _assetCustomManager = assetCustomManager ?? throw new ArgumentNullException(nameof(assetCustomManager));
            _assetMacAddressManager = assetMacAddressManager ?? throw new ArgumentNullException(nameof(assetMacAddressManager));
            _assetGroupManager = assetGroupManager ?? throw new ArgumentNullException(nameof(assetGroupManager));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        public Asset GetAsset(int assetId, IDbContext context) {
            return _assetRepository.GetAsset(assetId, context);
        }

        public Asset GetAssetByAssetNameInDomain(string assetName, string domainName, IDbContext context) {
            return _assetRepository.GetAssetByAssetNameInDomain(assetName, domainName, context);
        }

        public Asset GetAssetByAssetUnique(string computerUnique, IDbContext context) {
            return _assetRepository.GetAssetByAssetUnique(computerUnique, context);
        }

        public Asset GetAssetByMacAddress(string macAddress, IDbContext context) {
            return _assetRepository.GetAssetByMacAddress(macAddress, context);
        }

        public void AddAndSave(Asset asset, IDbContext context) {
            _assetRepository.AddAndSave(asset, context);
        }

        /// <summary>
        /// CreateHyperVGuestAsset already calls AddAndSave, so the asset is stored before the group
        /// manager adds it to group 0. The asset type is fixed to HypervGuest and the scanner to
        /// HyperVScanner.
        /// </summary>
        public Asset AddAndSaveHyperV(IDbContext dbContext, string assetName, DateTime loggedOn, string mac, string assetUnique, int locationId, decimal? memory, string hyperVGuestManufacturer, string hyperVGuestModel, string scanserver) {
            var newAsset = CreateHyperVGuestAsset(hyperVGuestManufacturer, hyperVGuestModel, assetName, mac, AssetTypes.HypervGuest, assetUnique, locationId, memory, scanserver, loggedOn, ScannedBy.HyperVScanner, dbContext);
            //add it to the 'all assets' group
            _assetGroupManager.AddAssetToDefaultAssetGroup(newAsset, dbContext);

            return newAsset;
        }

        /// <summary>
        /// Firstseen and Lastseen both get loggedOn, and Mac is set whatever the MAC list holds.
        /// That list is empty when the address already belongs to any asset; otherwise it holds one
        /// entry stamped with database time. The custom list always has one ChangeToWindows record
        /// for the given manufacturer and model.
        /// </summary>
        private Asset CreateHyperVGuestAsset(string hyperVGuestManufacturer, string hyperVGuestModel, string assetName, string mac, AssetTypes hypervGuest, string assetUnique, int locationId, decimal? memory, string scanserver, DateTime loggedOn, ScannedBy scannedBy, IDbContext dbContext)
        {
            var assetCustoms = _assetCustomManager.CreateAssetCustomList(hyperVGuestManufacturer, hyperVGuestModel);
            var macAddresses = _assetMacAddressManager.FillMacAddressesWithNewMacAddress(mac, dbContext);

            var asset = new Asset {
                AssetName = assetName,
                Mac = mac,
                Assettype = hypervGuest,
                AssetUnique = assetUnique,
                LocationID = locationId,
                Memory = memory,
                AssetMacAddresses = macAddresses,
                AssetCustom = assetCustoms,
                Scanserver = scanserver,
                Firstseen = loggedOn,
                Lastseen = loggedOn,
                ScannedBy = scannedBy
            };
            // The custom and MAC address lists are already part of the entity passed to
            // AddAndSave, so they are handed over with the asset in one call.
            AddAndSave(asset, dbContext);
            return asset;
        }

        public Asset GetHyperVGuestAssetByMac(string mac, IDbContext context) {
            return _assetRepository.GetHyperVGuestAssetByMac(mac, context);
        }

        public Asset GetVmwareGuestAssetByMac(string mac, IDbContext context) {
            return _assetRepository.GetVmwareGuestAssetByMac(mac, context);
        }

        public void UpdateAndSave(Asset asset, IDbContext context) {
            _assetRepository.UpdateAndSave(asset, context);
        }

        public void RemoveAndSave(Asset asset, IDbContext context) {
            _assetRepository.RemoveAndSave(asset, context);
        }

        public void RemoveBy(int assetId, IDbContext context) {
            // Builds a predicate matching the asset whose Id equals assetId and lets the
            // repository remove by it.
            _assetRepository.RemoveBy(asset => asset.Id == assetId, context);
        }

        public void Remove(List<int> assetIds, IDbContext context) {
            _assetRepository.Remove(assetIds, context);
        }

        public List<Asset> GetAssetRadarAssetsNotLastSeen(DateTime olderThanDateTime,
            List<AssetTypes> assetTypes, IDbContext context) {
            return _assetRepository.GetAssetRadarAssetsNotLastSeen(olderThanDateTime, assetTypes, context);
        }
        
        public IList<Asset> GetAssetsNotYetAddedToRecognition(IDbContext context) {
            return _assetRepository.GetAssetsNotYetAddedToRecognition(context);
        }

        /// <summary>
        /// Returns false only when a wait period is set and the asset was seen within it. A missing
        /// asset, a null Lastseen or waitDays of 0 all give true.
        /// </summary>
        public bool IsScanNow(int myAssetAssetIdNumeric, int waitDays, LogSection logSection, IDbContext context)
        {
            using (var myContext = new ContextManager(_dbContextFactory, context))
            {
                var asset = GetAsset(myAssetAssetIdNumeric, myContext.Context);
                // Example: Lastseen on day 10 at 08:00 with waitDays 3 gives day 13 at 08:00. With
                // database time on day 12 that sum is later, so no scan is reported; on day 14 it
                // is earlier and the method returns true. The comparison is >=, so a sum equal to
                // the current time still blocks the scan.
                if (waitDays != 0 && asset?.Lastseen != null && asset.Lastseen.Value.AddDays(waitDays) >= _dateTimeService.GetDatabaseDateTime())
                {
                    Logging.LogSection(logSection, LogLevel.Debug, "Asset has been seen recently - ScanNow not reported");
                    return false;
                }

                return true;
            }
        }
    }
}
