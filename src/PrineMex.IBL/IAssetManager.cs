/*
 * Central asset store with lookups by id, by name within a domain, by unique key or by MAC. Add,
 * update and remove each save at once. AddAndSaveHyperV creates and returns a Hyper-V guest from
 * name, logon time, MAC, unique key, location, optional memory, manufacturer, model and scan
 * server. Other members find Hyper-V or VMware guests by MAC, list asset radar assets of given
 * types not seen since a time, decide whether a scan is due, and list assets not yet added to
 * recognition.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using System;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface IAssetManager {
        Asset GetAsset(int assetId, IDbContext context);
        Asset GetAssetByAssetNameInDomain(string assetName, string domainName, IDbContext context);
        Asset GetAssetByAssetUnique(string computerUnique, IDbContext context);
        Asset GetAssetByMacAddress(string macAddress, IDbContext context);
        void AddAndSave(Asset asset, IDbContext context);
        Asset AddAndSaveHyperV(IDbContext dbContext, string assetName, DateTime loggedOn, string mac, string assetUnique,
                                                                 int locationId, decimal? memory, string hyperVGuestManufacturer, string hyperVGuestModel, string scanserver);
        Asset GetHyperVGuestAssetByMac(string mac, IDbContext context);
        Asset GetVmwareGuestAssetByMac(string mac, IDbContext context);
        void UpdateAndSave(Asset asset, IDbContext context);
        void RemoveAndSave(Asset asset, IDbContext context);
        /// <summary>
        /// RemoveBy needs only an id, and Remove takes a list of ids, so callers can delete without
        /// a loaded Asset.
        /// </summary>
        void RemoveBy(int assetId, IDbContext context);
        List<Asset> GetAssetRadarAssetsNotLastSeen(DateTime olderThanDateTime, List<AssetTypes> assetTypes, IDbContext context);
        void Remove(List<int> assetIds, IDbContext context);
        /// <summary>
        /// waitDays is the interval in days, and the bool says whether the asset should be scanned
        /// now.
        /// </summary>
        bool IsScanNow(int myAssetAssetIdNumeric, int waitDays, LogSection logSection, IDbContext context);
        IList<Asset> GetAssetsNotYetAddedToRecognition(IDbContext context);
    }
}
