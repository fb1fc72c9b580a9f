/*
 * Declares data access for SccmAsset entities: lookup by asset id, listing by SCCM server id, and
 * filling a given asset's children.
 */
using System.Collections.Generic;
using PrineMex.Domain.Sccm;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Sccm
{
    public interface ISccmAssetRepository : IRepositoryBase<SccmAsset>, ILsGenericRepository<SccmAsset>
    {
        SccmAsset FindByAssetId(int id, EntityFramework.Toolkit.IDbContext context = null);
        List<SccmAsset> GetAssetsByServer(int sccmServerId, EntityFramework.Toolkit.IDbContext context = null);
        /// <summary>
        /// Unlike the two lookups, this requires a context.
        /// </summary>
        void FillSccmAssetChildren(SccmAsset sccmAssetToSave, EntityFramework.Toolkit.IDbContext context);
    }
}
