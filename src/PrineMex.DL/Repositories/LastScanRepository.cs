using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// When each kind of scan (CFGcode) last ran on an asset.
    /// </summary>
    public class LastScanRepository : RepositoryBase<LastScan>, ILastScanRepository
    {
        public LastScanRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// The asset's row for the kind of scan, or null.
        /// </summary>
        public LastScan GetLastScanByAssetIdAndCode(int assetId, WaitTimeType type, IDbContext context)
        {
            int code = (int)type;
            return FirstOrDefault(l => l.AssetID == assetId && l.CFGcode == code, context);
        }
    }
}
