using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
    /// <summary>
    /// Repository of AssetTypeScanningTarget rows; implemented by AssetGroupScanningTargetRepository in the data layer.
    /// </summary>
    public interface IAssetGroupScanningTargetRepository : IRepositoryBase<AssetTypeScanningTarget>, ILsGenericRepository<AssetTypeScanningTarget>
    {
    }
}
