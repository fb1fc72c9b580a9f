/*
 * Returns the asset ids of all warranties whose LastWarrantySuccess is still null, so those assets
 * can be scanned again.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class WarrantyRepository : RepositoryBase<Warranty>, IWarrantyRepository
    {
        public WarrantyRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<int> GetAllFailedAssetWarrantiesToRescan(IDbContext context)
        {
            // Duplicates are not removed, so an asset with several such warranties appears once
            // for each.
            return GetDbSet(context).Where(r => r.LastWarrantySuccess == null)
               .Select(r => r.AssetId).ToList();
        }
    }
}
