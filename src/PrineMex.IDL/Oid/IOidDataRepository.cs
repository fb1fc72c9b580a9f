/*
 * Declares data access for OidData rows scoped to one asset id. Reads and a delete can be narrowed
 * to a list of oid target ids, and another query returns target ids to delete as a list of ints.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Oid
{
		public interface IOidDataRepository : IRepositoryBase<OidData>, ILsGenericRepository<OidData>
		{
				IList<OidData> GetOidDataByAssetIdAndTargetIds(int assetId, List<int> oidTargetIds, IDbContext context);
				IList<OidData> GetOidDataByAssetId(int assetId, IDbContext context);
				List<int> GetOidTargetsToDeleteByAssetId(int assetId, IDbContext context);
				void DeleteOidDataByAssetIdAndTargetIds(int assetId, List<int> oidTargetIds, IDbContext context);
		}
}
