/*
 * Provides storage access for asset-type scanning targets. It declares no members beyond a
 * constructor that passes the context factory to RepositoryBase.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AssetGroupScanningTargetRepository : RepositoryBase<AssetTypeScanningTarget>, IAssetGroupScanningTargetRepository
    {
        public AssetGroupScanningTargetRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
