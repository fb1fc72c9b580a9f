/*
 * Maps MAC addresses to asset ids, from a single address or from a collection. The collection
 * lookups take an optional blacklist cache that is null by default. The interface also creates a
 * MAC record and builds a MAC list from one new address.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.MacAddresses;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface IAssetMacAddressManager {
        List<int> GetAllAssetIdsByMacAddress(string macAddress, IDbContext context);
        List<int> GetAllAssetIdsByMacAddresses(IMacAddressCollection macAddresses, IDbContext context, ITsysMacBlacklistCache tsysMacBlacklist = null);
        /// <summary>
        /// myAssetId names the asset the caller already has, and the result holds the other asset
        /// ids that match the collection.
        /// </summary>
        List<int> GetOtherAssetIdsByMacAddresses(IMacAddressCollection macAddresses, int myAssetId, IDbContext context, ITsysMacBlacklistCache tsysMacBlacklist = null);
        AssetMacAddress CreateMacAddress(AssetMacAddress assetMacAddress, IDbContext context);
        List<AssetMacAddress> FillMacAddressesWithNewMacAddress(string mac, IDbContext dbContext);
    }
}
