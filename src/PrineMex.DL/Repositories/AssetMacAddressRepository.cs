/*
 * Reads and stores AssetMacAddress rows, which link MAC address strings to asset IDs, by passing
 * predicates to the inherited RepositoryBase helpers. Each method takes the caller's IDbContext,
 * so its query or insert runs in that context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;

using PrineMex.DL.Repositories.Base;
using IDL = PrineMex.IDL;
using PrineMex.Domain;

namespace PrineMex.DL.Repositories
{
    public class AssetMacAddressRepository : RepositoryBase<AssetMacAddress>, IDL.IAssetMacAddressRepository
    {
        public AssetMacAddressRepository(IDL.Toolkit.IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public List<AssetMacAddress> GetAllMacAddressesByAssetId(int assetId, IDbContext context)
        {
            return FindBy(w => w.AssetID == assetId, context).ToList();
        }

        public bool IsMacInUse(string macAddress, IDbContext context)
        {
            return Any(w => w.Mac == macAddress, context);
        }

        public string[] FilterOnMacsInUse(string[] macAddresses, IDbContext context)
        {
            // Both sides are upper-cased before matching, and the stored values come back
            // upper-cased and de-duplicated: input "aa:bb" against rows "AA:BB" and "aa:bb" yields
            // just "AA:BB".
            return GetDbSet(context).Where(w => macAddresses.Select(x => x.ToUpper()).Contains(w.Mac.ToUpper())).Select(w => w.Mac.ToUpper()).Distinct().ToArray();
        }

        public List<int> GetAllAssetIdsByMacAddress(string macAddress, IDbContext context)
        {
            // An asset linked to the same MAC more than once appears only once in the result.
            return FindBy(w => w.Mac == macAddress, context).ToList().Select(s => s.AssetID).Distinct().ToList();
        }

        public AssetMacAddress CreateMacAddress(AssetMacAddress assetMacAddress, IDbContext context)
        {
            return AddAndSave(assetMacAddress, context);
        }
    }
}
