/*
 * Declares data access for OidTarget entities on top of the shared base and generic repositories.
 * Three of the four added lookups take the caller's database context.
 */
using System.Collections.Generic;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Oid
{
    public interface IOidTargetRepository : IRepositoryBase<OidTarget>, ILsGenericRepository<OidTarget>
    {
        List<OidTarget> GetOidTargets(int assetId, int assetType, string manufacturer, string model, string ipAddress, bool isSqlServer, string scanServer, EntityFramework.Toolkit.IDbContext context);
        OidTarget GetOidTarget(int targetId, EntityFramework.Toolkit.IDbContext context);
        bool IsAssetIdInReport(int assetId, string reportQuery, bool isSqlServer, EntityFramework.Toolkit.IDbContext context);
        /// <summary>
        /// Unlike the other members here, this check takes no database context.
        /// </summary>
        bool IsAssetIdInDynamicGroup(int assetGroupId, int assetId, string scanServer);
    }
}
